/*
 * Saves a PNG at six times screen resolution when Return is pressed, using the first unused
 * "screenshot" number after the last one taken.
 */
using UnityEngine;
using System.IO;

public class TakeScreenshot : MonoBehaviour
{
    int screenshotCount = 0;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            string screenshotFilename;
            do
            {
                screenshotCount++;
                screenshotFilename = "screenshot" + screenshotCount + ".png";
            } while (File.Exists(screenshotFilename));

            Application.CaptureScreenshot(screenshotFilename, 6);
        }
    }
}
