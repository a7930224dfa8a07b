/*
 * Runs a Cardboard menu flow: the start and pause menus appear in flat 2D mode, and leaving them
 * loads the Cardboard device again. currentMenu is the shared state that OnBack and
 * ExitMenuCoroutine branch on. Every VR or 2D switch runs as a coroutine, and SetVrActive cancels
 * any earlier one first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.XR;

public class CardboardPlatformMenu : MonoBehaviour
{
    private enum MenuType
    {
        None,
        StartMenu,
        PauseMenu
    }

    public GameObject pauseMenu;
    public GameObject startMenu;

    private MenuType currentMenu;

    private void Start()
    {
        ShowMenu(MenuType.StartMenu);
        StartCoroutine(AfterStartCoroutine());
    }

    private IEnumerator AfterStartCoroutine()
    {
        // Repeats the switch to 2D after the first frame has rendered, on top of the switch
        // ShowMenu makes in Start.
        yield return new WaitForEndOfFrame();
        SetVrActive(false);
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            OnBack();
        }
    }

    private void OnBack()
    {
        // Open menus are checked before the game state, so Escape on the pause menu closes it
        // instead of reopening it.
        if (currentMenu == MenuType.StartMenu)
        {
            QuitApp();
        }
        else if (currentMenu == MenuType.PauseMenu)
        {
            ExitMenu();
        }
        else if (GameManager.Instance.currentState.Name == GameManagerStateType.MainMenuState.ToString())
        {
            QuitApp();
        }
        else if (GameManager.Instance.currentState.Name == GameManagerStateType.PlayLevelState.ToString())
        {
            ShowMenu(MenuType.PauseMenu);
        }
    }

    private void Pause()
    {
        bool inLevel = GameManager.Instance.currentState.Name == GameManagerStateType.PlayLevelState.ToString();

        if (inLevel)
        {
            PauseManager.Instance.Pause();
        }
        else
        {
            PauseManager.Instance.NavMainMenu();
        }
    }

    public void ExitMenu()
    {
        StartCoroutine(ExitMenuCoroutine());
    }

    public IEnumerator ExitMenuCoroutine()
    {
        // Teardown and the VR switch are deferred to the end of the current frame.
        yield return new WaitForEndOfFrame();

        if (currentMenu == MenuType.PauseMenu)
        {
            PauseManager.Instance.Unpause();
        }
        else
        {
            // No need to set transform position if on start menu.
            GvrCardboardHelpers.Recenter();
        }

        currentMenu = MenuType.None;

        HideAllMenus();

        SetVrActive(true);
    }

    private void SetVrActive(bool value)
    {
        // Cancels every running coroutine on this behaviour, including a pending exit or device
        // switch, so only the latest transition completes.
        StopAllCoroutines();

        if (value)
        {
            StartCoroutine(SwitchToVR());
        }
        else
        {
            StartCoroutine(SwitchTo2D());
        }

        if (MenuGridController.Instance != null)
        {
            MenuGridController.Instance.enabled = value;
        }
    }

    private IEnumerator SwitchToVR()
    {
        string desiredDevice = "cardboard";
        // The name match ignores case, and an already loaded device is not loaded again.
        if (string.Compare(XRSettings.loadedDeviceName, desiredDevice, true) != 0)
        {
            XRSettings.LoadDeviceByName(desiredDevice);
            // The device load finishes on a later frame, so XR is enabled only after waiting one.
            yield return null;
        }
        XRSettings.enabled = true;
    }

    private IEnumerator SwitchTo2D()
    {
        // An empty device name unloads the XR device, which gives plain 2D rendering.
        XRSettings.LoadDeviceByName("");
        yield return null;
        ResetCameras();
    }

    private void ResetCameras()
    {
        for (int i = 0; i < Camera.allCameras.Length; i++)
        {
            Camera cam = Camera.allCameras[i];
            // Zeros the local pose of active stereo cameras, which clears the head-tracking offset
            // left from VR.
            if (cam.enabled && cam.stereoTargetEye != StereoTargetEyeMask.None)
            {
                cam.transform.localPosition = Vector3.zero;
                cam.transform.localRotation = Quaternion.identity;
            }
        }
    }

    private void ShowMenu(MenuType menuType)
    {
        HideAllMenus();

        if (menuType == MenuType.PauseMenu)
        {
            pauseMenu.SetActive(true);
            PauseManager.Instance.Pause();
        }
        else if (menuType == MenuType.StartMenu)
        {
            startMenu.SetActive(true);
        }
        else
        {
            // None hides both menus but leaves the VR mode and currentMenu unchanged.
            return;
        }

        SetVrActive(false);

        currentMenu = menuType;
    }

    private void HideAllMenus()
    {
        pauseMenu.SetActive(false);
        startMenu.SetActive(false);
    }
    public void NavRestartLevel()
    {
        // Clearing the menu first sends the deferred exit down the recenter branch instead of
        // Unpause.
        currentMenu = MenuType.None;
        ExitMenu();
        PauseManager.Instance.NavRestartLevel();
    }

    public void NavMainMenu()
    {
        // ExitMenu only schedules its work, so the PauseManager navigation runs first.
        ExitMenu();
        PauseManager.Instance.NavMainMenu();
    }

    public void RestartApp()
    {
        PauseManager.Instance.NavMainMenu();
        ShowMenu(MenuType.StartMenu);
    }

    public void QuitApp()
    {
        Application.Quit();
    }
}
