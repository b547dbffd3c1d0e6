/*
 * Exposes a Quit method that closes the running application.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour
{
    public void Quit()
    {
        Application.Quit();
    }
}
