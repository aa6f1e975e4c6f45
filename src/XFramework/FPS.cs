/*
 * Draws a frame-rate readout on screen. Update keeps a smoothed frame time; OnGUI turns it into
 * milliseconds and FPS every 11th call and draws the last values in bold red 40-point text.
 */
using UnityEngine;

namespace XFramework
{
    public class FPS : MonoBehaviour
    {
        private GUIStyle _guiStyle;
        private int count = 0;
        private float milliSecond;
        private float fps;
        private float deltaTime = 0.0f;

        void OnGUI()
        {
            if (_guiStyle == null)
            {
                _guiStyle = new GUIStyle();
                _guiStyle.normal.textColor = new Color(1.0f, 0.0f, 0.0f);
                _guiStyle.fontSize = 40;
                _guiStyle.fontStyle = FontStyle.Bold;
            }
            count++;
            // The values refresh only when count passes 10, which is every 11th OnGUI call; until
            // the first refresh, both show 0.
            if (count > 10)
            {
                count = 0;
                milliSecond = deltaTime * 1000.0f;
                fps = 1.0f / deltaTime;
            }
           
            // The format shows the FPS value (argument 1) first and the milliseconds (argument 0)
            // in brackets.
            GUILayout.Label(string.Format(" {1:F1} FPS({0:0.0}ms)", milliSecond, fps), _guiStyle);
        }
        void Update()
        {
            // Each frame moves the average 10% toward the latest delta. For example, an average of
            // 0.020 and a delta of 0.030 give 0.021, shown as 21.0 ms and 47.6 FPS.
            deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        }

    }
}
