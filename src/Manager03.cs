/*
 * Runs one stage's scripted flow on top of GameManager: an intro, a map-marker tutorial, taking a
 * case, driver and key, then a chain of camera moves that ends in stage clear. Nearly all progress
 * happens in BackBtnAction, which reads the counters event_flg, tutorial_flg and marker_flg and
 * the inherited intro_flg and clear_flg, then starts the next coroutine. Each of these counters
 * only moves forward, so each step runs once. Gimmic and LocationEvent handle taps on scene
 * objects and arrival at screens, and they set up the state that the next back press acts on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Manager03 : GameManager{
    /// <summary>
    /// Separate fade overlay, initialised before base.Start and used only by ClearEvent.
    /// </summary>
    public UI_Fade black_fade;
    
    /// <summary>
    /// Post-tutorial sequence: 1 is set by OpenDoor, then each back press advances it 1→2→3→4→5,
    /// starting the dining, theater, guest-room and clear events in turn.
    /// </summary>
    int event_flg;
    /// <summary>
    /// Two mutually exclusive views of the case. St03_Case_Open keeps exactly one of index 0 and
    /// index 1 active.
    /// </summary>
    public GameObject[] st03_case_open;
    public GameObject st03_case;
    public GameObject st03_driver;
    public GameObject st03_key;

    public GameObject st03_screw;
    public GameObject st03_case_lock;

    public GameObject tutorial_obj;
    public TutorialMarker marker;
    /// <summary>
    /// 0 means the marker leads to the map, 1 means the map is open and the marker leads to the
    /// guest room, 2 means done.
    /// </summary>
    int marker_flg;
    /// <summary>
    /// 0 means not started, 1 means the tutorial text is shown at screen 6, 2 means the text was
    /// closed, 3 means the key was taken, 4 means the door sequence has started.
    /// </summary>
    int tutorial_flg;

    protected override IEnumerator Start()
    {
        black_fade.Init();
        yield return StartCoroutine(base.Start());        
        yield return StartCoroutine(ui.fade.FadeOut(2f, 1f, 0f));
        yield return StartCoroutine(ToolbarFade("in", 0.01f));

        // Shows the intro text. Closing it with back triggers the !intro_flg branch in
        // BackBtnAction.
        Intro_Event();
    }
    protected override void StageUpdate() { }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null) {
        base.Gimmic(obj3d, obj2d);

        string _3d_name = string.Empty;
        string _2d_name = string.Empty;

        if (obj3d != null) {
            _3d_name = obj3d.name;
            switch (_3d_name) {
                // The view-swap cases pass the inverse of the name: the object named _Open hides
                // view 0 and shows view 1, and _Close does the reverse.
                case "Up_Case_01 _Open":
                    St03_Case_Open(false);
                    break;
                case "Up_Case_01 _Close":
                    TextClose();
                    St03_Case_Open(true);
                    break;
                case "St03_Case":
                    GetCase();
                    break;
                case "St03_Driver":
                    GetDriver();
                    break;
                case "St03_Screw":
                    UseDriver();
                    break;
                case "St03_Key":
                    GetKey();
                    break;
                default:
                    break;
            }
        }

        if (obj2d != null) {
            _2d_name = obj2d.name;
        }
    }

    public override void TapBtnAction() {
        base.TapBtnAction();
        // text_gimmic belongs to the text currently shown, so the same tap button plays a
        // different effect for each message.
        switch (ui.text.text_gimmic) {
            case "Shake":
                // The action button stays hidden while the screen shakes. ShakeEnd turns it back
                // on.
                ui.tool.action.obj.SetActive(false);
                ui.tool.bottom.text_frame.GetComponent<ShakeScreen>().ShakeStart();
                break;
            case "SoundLock":
                AudioController.Play("comm_key");
                break;
            case "SoundOpen":
                ItemUse("item_key_02");
                AudioController.Play("comm_key");
                break;
            default:
                break;
        }
    }
     
    public override void BackBtnAction() {
        base.BackBtnAction();
        {
            // This check runs before event_flg advances, so the press that starts ClearEvent does
            // not also clear the stage. StageClear runs on the next back press, after ClearEvent
            // has set clear_flg.
            if (clear_flg) {
                StartCoroutine(StageClear());
            }
            // Only the first back press, which closes the intro text, reaches this branch. It
            // enters event mode and points the tutorial marker at the map button.
            if (!intro_flg) {
                intro_flg = true;
                EventMode(true);
                ui.map.btn_map.SetActive(true);
                tutorial_obj.SetActive(true);
                marker.MarkerShow(0);
            }
            // The else-if chain advances event_flg by at most one step per press. For example,
            // with event_flg at 2, one press sets it to 3 and starts only the theater move.
            if (event_flg == 1) {
                event_flg = 2;
                StartCoroutine(MoveDining_Event());
            }
            else if (event_flg == 2) {
                event_flg = 3;
                StartCoroutine(MoveTheater_Event());
            }
            else if (event_flg == 3) {
                event_flg = 4;
                StartCoroutine(MoveGuestRoom_Event());
            }
            else if (event_flg == 4) {
                event_flg = 5;
                StartCoroutine(ClearEvent());
            }

            if (tutorial_flg == 1) {
                tutorial_flg = 2;
                EventMode(false);
            }
            else if (tutorial_flg == 3) {
                tutorial_flg = 4;
                StartCoroutine(OpenDoor());
            }
            // Any back press while view 0 is showing swaps back to view 1 without the open sound.
            if (st03_case_open[0].activeSelf) St03_Case_Open(false, false);
        }
    }
    public override void LocationEvent(int screen_num) {
        base.LocationEvent(screen_num);
        switch (screen_num) {
            case 6:
                // The tutorial text fires only on the first arrival at screen 6.
                if (tutorial_flg == 0) {
                    tutorial_flg = 1;
                    ui.tool.top.obj.SetActive(false);
                    ui.map.btn_map.SetActive(false);
                    UpscreenShow("TextUp", "upscreen");
                    TextShow("Tutorial");
                }
                break;
            default:
                break;
        }
    }

    #region → State Method ///
    public void GetCase() {
        st03_case.SetActive(false);
        ItemGet("item_case_01", true);
        UpscreenClose();
        UpscreenShow("item_case_01", "item");
        TextShow("Item");
    }
    
    public void GetDriver() {
        st03_driver.SetActive(false);
        ItemGet("item_driver_01", true);
        UpscreenClose();
        UpscreenShow("item_driver_01", "item");
        TextShow("Item",2);
    }

    public void GetKey() {
        st03_key.SetActive(false);
        btn.item_limiter = true;
        // Taking the key arms the door sequence that runs on the next back press.
        tutorial_flg = 3;
        // The key replaces the case item in the inventory.
        ItemUse("item_case_01");
        ItemGet("item_key_02", true);
        UpscreenClose();
        UpscreenShow("item_key_02", "item");
        TextShow("Item", 4);
    }

    public void UseDriver() {
        // The driver is consumed here, so only the first use with the driver removes the screw.
        // Without the driver, the stage text is shown instead.
        if (item.item_state.Contains("item_driver_01")) {
            ItemUse("item_driver_01");
            StartCoroutine(RemoveScrew());
        }
        else {
            TextShow("Stage");
        }
    }



    public void InputAction() {

    }
    public void InputClear() {

    }
    public void InputFaild() {

    }



    public void St03_Case_Open(bool open, bool sound = true) {
        if (sound) AudioController.Play("st03_open");
        st03_case_open[0].SetActive(open);
        st03_case_open[1].SetActive(!open);
    }

    /// <summary>
    /// The first tap opens the map and moves the marker. The second tap closes the map, moves to
    /// the guest room and ends the marker tutorial. Taps after that do nothing.
    /// </summary>
    public void TapMarker() {
        if(marker_flg == 0) {
            marker_flg = 1;
            StartCoroutine(OpenMapWait());
        }
        else if(marker_flg == 1) {
            AudioController.Play("btn_door");
            marker_flg = 2;
            StartCoroutine(ui.map.MapSlide(false));
            LocationMove("guest");
            marker.MarkerHide();
            tutorial_obj.SetActive(false);
        }

    }

    public void ShakeEnd() {
        ui.tool.action.obj.SetActive(true);
    }

    IEnumerator OpenMapWait() {
        marker.MarkerHide();
        ui.map.MapChange();
        // The delay lets the map open before marker 1 is shown.
        yield return new WaitForSeconds(1.0f);
        marker.MarkerShow(1);
    }

    /// <summary>
    /// Input is blocked while the driver sound plays and the screw disappears.
    /// </summary>
    IEnumerator RemoveScrew() {
        EventMode(true);
        AudioController.Play("st03_driver");
        yield return new WaitForSeconds(1.5f);
        st03_screw.SetActive(false);
        yield return new WaitForSeconds(1f);
        EventMode(false);
        st03_case_lock.SetActive(false);
        // Switches view 1 to its unlocked sprite and enables its collider, so tapping it can now
        // swap in view 0.
        st03_case_open[1].GetComponent<SpriteController>().ChangeNum(1);
        st03_case_open[1].GetComponent<Collider>().enabled = true;

        UpscreenClose();
        UpscreenShow("item_case_01", "upscreen");
        TextShow("Stage", 2);
    }

    /// <summary>
    /// The screen move happens while the fade is covering the screen, and input stays blocked until
    /// the fade has cleared.
    /// </summary>
    IEnumerator OpenDoor() {
        EventMode(true);
        yield return StartCoroutine(ui.fade.FadeIn(2f, 0f, 1f));
        screen.ScreenMove(6);
        yield return new WaitForSeconds(1f);
        yield return StartCoroutine(ui.fade.FadeOut(2f, 1f, 0f));
        EventMode(false);
        UpscreenShow("TextUp", "upscreen");
        TextShow("Tutorial", 20);
        event_flg = 1;
    }

    void Intro_Event() {
        ui.tool.top.obj.SetActive(false);
        UpscreenShow("TextUp", "upscreen");
        TextShow("Intro");
        // Disables map button 8 for this stage.
        ui.map.move_btns[8].GetComponent<Collider2D>().enabled = false;
    }

    /// <summary>
    /// The three Move events share one pattern and differ only in target screen and text: 3 for
    /// dining, 14 for theater, 6 for the guest room. They leave event mode on, and the following
    /// back press advances event_flg.
    /// </summary>
    IEnumerator MoveDining_Event() {
        EventMode(true);
        yield return StartCoroutine(ui.fade.FadeIn(2f, 0f, 1f));
        screen.ScreenMove(3);
        yield return new WaitForSeconds(1f);
        yield return StartCoroutine(ui.fade.FadeOut(2f, 1f, 0f));
        ui.tool.bottom.obj.SetActive(true);
        ScreenActive(true);
        UpscreenShow("TextUp", "upscreen");
        TextShow("Move");
    }

    IEnumerator MoveTheater_Event() {
        EventMode(true);
        yield return StartCoroutine(ui.fade.FadeIn(2f, 0f, 1f));
        screen.ScreenMove(14);
        yield return new WaitForSeconds(1f);
        yield return StartCoroutine(ui.fade.FadeOut(2f, 1f, 0f));
        ui.tool.bottom.obj.SetActive(true);
        ScreenActive(true);
        UpscreenShow("TextUp", "upscreen");
        TextShow("Move",2);
    }

    IEnumerator MoveGuestRoom_Event() {
        EventMode(true);
        yield return StartCoroutine(ui.fade.FadeIn(2f, 0f, 1f));
        screen.ScreenMove(6);
        yield return new WaitForSeconds(1f);
        yield return StartCoroutine(ui.fade.FadeOut(2f, 1f, 0f));
        ui.tool.bottom.obj.SetActive(true);
        ScreenActive(true);
        UpscreenShow("TextUp", "upscreen");
        TextShow("Clear");
    }

    /// <summary>
    /// Unlike the moves, this event only fades black_fade in and never fades it out before showing
    /// the clear text.
    /// </summary>
    IEnumerator ClearEvent() {
        EventMode(true);
        yield return StartCoroutine(black_fade.FadeIn(2f, 0f, 1f));
        ui.tool.bottom.obj.SetActive(true);
        ScreenActive(true);
        UpscreenShow("TextUp", "upscreen");
        TextShow("Clear",2);
        clear_flg = true;
    }

    #endregion



}
