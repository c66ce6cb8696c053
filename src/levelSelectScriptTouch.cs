/*
 * Draws an immediate-mode level picker scaled from a 1280x800 layout. Level 1 is always playable,
 * and levels 2 to 15 unlock when the PlayerPrefs integer named after them is nonzero. Choosing a
 * level stores its name in Game.level_name and starts an asynchronous scene load, after which a
 * bar is drawn along the bottom. The back button hides this object and shows mainButtons instead.
 */
using System;
using UnityEngine;

[Serializable]
public class levelSelectScriptTouch : MonoBehaviour
{
    public Texture2D level1Btn;
    public Texture2D level2Btn;
    public Texture2D level3Btn;
    public Texture2D level4Btn;
    public Texture2D level5Btn;
    public Texture2D level6Btn;
    public Texture2D level7Btn;
    public Texture2D level8Btn;
    public Texture2D level9Btn;
    public Texture2D level10Btn;
    public Texture2D level11Btn;
    public Texture2D level12Btn;
    public Texture2D level13Btn;
    public Texture2D level14Btn;
    public Texture2D level15Btn;
    public Texture2D levelLockedBtn;
    public Texture2D backBtn;
    public Texture2D nextPageBtn;
    public Transform mainButtons;
    public Texture2D progressBar;
    public GUIStyle gui;
    /// <summary>
    /// Reference resolution the button rectangles are laid out in; changing it rescales every
    /// button.
    /// </summary>
    public float originalWidth = 1280f;
    public float originalHeight = 800f;
    private Vector3 scale;
    /// <summary>
    /// Set by loadLevel; while it is non-null and showLoadingBar is true, a load is under way.
    /// </summary>
    private AsyncOperation async = null;
    private bool showLoadingBar = false;
    private float progress = 0f;

    /// <summary>
    /// Lays out the grid on a 1280x800 reference canvas scaled to the screen; the level name set
    /// here is also the scene name that gets loaded.
    /// </summary>
    private void OnGUI()
    {
        // Example: a 2560x1600 screen gives a scale of 2, so the rect at x 180 is drawn at x 360.
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight;
        scale.z = 1f;
        // The previous matrix is kept so it can be put back at the end, leaving later GUI code
        // unscaled.
        Matrix4x4 matrix = GUI.matrix;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
        // Level 1 has no lock check, so it is always offered.
        if (GUI.Button(new Rect(180f, 110f, 138f, 126f), level1Btn, gui))
        {
            Game.level_name = "Level 1";
            loadLevel();
        }
        // GetInt returns 0 for a missing key, so a level that was never unlocked shows the locked
        // texture. The locked button's click result is discarded, so tapping it does nothing.
        if (PlayerPrefs.GetInt("Level 2") == 0)
            GUI.Button(new Rect(330f, 110f, 138f, 126f), levelLockedBtn, gui);
        else if (GUI.Button(new Rect(330f, 110f, 138f, 126f), level2Btn, gui))
        {
            // Each unlocked branch follows the same pattern: set the scene name first, then start
            // loading it.
            Game.level_name = "Level 2";
            loadLevel();
        }
        if (PlayerPrefs.GetInt("Level 3") == 0)
            GUI.Button(new Rect(480f, 110f, 138f, 126f), levelLockedBtn, gui);
        else if (GUI.Button(new Rect(480f, 110f, 138f, 126f), level3Btn, gui))
        {
            Game.level_name = "Level 3";
            loadLevel();
        }
        if (PlayerPrefs.GetInt("Level 4") == 0)
            GUI.Button(new Rect(630f, 110f, 138f, 126f), levelLockedBtn, gui);
        else if (GUI.Button(new Rect(630f, 110f, 138f, 126f), level4Btn, gui))
        {
            Game.level_name = "Level 4";
            loadLevel();
        }
        if (PlayerPrefs.GetInt("Level 5") == 0)
            GUI.Button(new Rect(780f, 110f, 138f, 126f), levelLockedBtn, gui);
        else if (GUI.Button(new Rect(780f, 110f, 138f, 126f), level5Btn, gui))
        {
            Game.level_name = "Level 5";
            loadLevel();
        }
        if (PlayerPrefs.GetInt("Level 6") == 0)
            GUI.Button(new Rect(930f, 110f, 138f, 126f), levelLockedBtn, gui);
        else if (GUI.Button(new Rect(930f, 110f, 138f, 126f), level6Btn, gui))
        {
            Game.level_name = "Level 6";
            loadLevel();
        }
        // The second row starts here at y 268; rows are 158 units apart and columns 150, with six
        // buttons per row.
        if (PlayerPrefs.GetInt("Level 7") == 0)
            GUI.Button(new Rect(180f, 268f, 138f, 126f), levelLockedBtn, gui);
        else if (GUI.Button(new Rect(180f, 268f, 138f, 126f), level7Btn, gui))
        {
            Game.level_name = "Level 7";
            loadLevel();
        }
        if (PlayerPrefs.GetInt("Level 8") == 0)
            GUI.Button(new Rect(330f, 268f, 138f, 126f), levelLockedBtn, gui);
        else if (GUI.Button(new Rect(330f, 268f, 138f, 126f), level8Btn, gui))
        {
            Game.level_name = "Level 8";
            loadLevel();
        }
        if (PlayerPrefs.GetInt("Level 9") == 0)
            GUI.Button(new Rect(480f, 268f, 138f, 126f), levelLockedBtn, gui);
        else if (GUI.Button(new Rect(480f, 268f, 138f, 126f), level9Btn, gui))
        {
            Game.level_name = "Level 9";
            loadLevel();
        }
        if (PlayerPrefs.GetInt("Level 10") == 0)
            GUI.Button(new Rect(630f, 268f, 138f, 126f), levelLockedBtn, gui);
        else if (GUI.Button(new Rect(630f, 268f, 138f, 126f), level10Btn, gui))
        {
            Game.level_name = "Level 10";
            loadLevel();
        }
        if (PlayerPrefs.GetInt("Level 11") == 0)
            GUI.Button(new Rect(780f, 268f, 138f, 126f), levelLockedBtn, gui);
        else if (GUI.Button(new Rect(780f, 268f, 138f, 126f), level11Btn, gui))
        {
            Game.level_name = "Level 11";
            loadLevel();
        }
        if (PlayerPrefs.GetInt("Level 12") == 0)
            GUI.Button(new Rect(930f, 268f, 138f, 126f), levelLockedBtn, gui);
        else if (GUI.Button(new Rect(930f, 268f, 138f, 126f), level12Btn, gui))
        {
            Game.level_name = "Level 12";
            loadLevel();
        }
        // The third row holds only levels 13 to 15.
        if (PlayerPrefs.GetInt("Level 13") == 0)
            GUI.Button(new Rect(180f, 426f, 138f, 126f), levelLockedBtn, gui);
        else if (GUI.Button(new Rect(180f, 426f, 138f, 126f), level13Btn, gui))
        {
            Game.level_name = "Level 13";
            loadLevel();
        }
        if (PlayerPrefs.GetInt("Level 14") == 0)
            GUI.Button(new Rect(330f, 426f, 138f, 126f), levelLockedBtn, gui);
        else if (GUI.Button(new Rect(330f, 426f, 138f, 126f), level14Btn, gui))
        {
            Game.level_name = "Level 14";
            loadLevel();
        }
        if (PlayerPrefs.GetInt("Level 15") == 0)
            GUI.Button(new Rect(480f, 426f, 138f, 126f), levelLockedBtn, gui);
        else if (GUI.Button(new Rect(480f, 426f, 138f, 126f), level15Btn, gui))
        {
            Game.level_name = "Level 15";
            loadLevel();
        }
        // Sized from the back texture's pixel dimensions, which are then scaled like every other
        // rect.
        if (GUI.Button(new Rect(800f, 584f, backBtn.width, backBtn.height), backBtn, gui))
        {
            // Turning this object off stops its OnGUI, handing the screen back to mainButtons.
            gameObject.SetActive(false);
            mainButtons.gameObject.SetActive(true);
        }
        // Drawn once a load has started, and for as long as this object stays active.
        if (this.showLoadingBar &&  this.async != null)
        {
            GUI.DrawTexture(new Rect(0f, 750f, Screen.width, 50f), progressBar);
        }
        GUI.matrix = matrix;
    }

    /// <summary>
    /// Reached from a button press inside OnGUI; GUI.Button reports true only on the event that
    /// completes a click, so one tap makes one call.
    /// </summary>
    public void loadLevel()
    {
        // The scene is looked up by name, so Game.level_name must match a scene included in the
        // build settings.
        async = Application.LoadLevelAsync(Game.level_name);
        this.showLoadingBar = true;
    }
}
