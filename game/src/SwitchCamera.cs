/*
 * Switches between a combat camera and an overhead map camera. It also manages up to three
 * cinematic cameras, each framing a target from a stored angle and distance. AddNewView fills a
 * free slot or reuses the oldest one and shows it for ten seconds. ToggleCinematic activates one
 * slot while a KeepAngle coroutine keeps that camera aimed. OnGUI draws one hover button per
 * filled slot in the shared cinematicButtonsRect and, while ShowRenderTexture is set, the
 * cinematic render texture beside it. Update turns the cinematics off when the mouse leaves the
 * buttons, unless a temporary showing is running.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

#pragma warning disable 219, 414

[Serializable]
public class SwitchCamera : MonoBehaviour
{
	public Camera MainCamera;

	public Camera MapCamera;

	/// <summary>
	/// Static, so every instance shares it; SetupCinematicWindows recomputes x from the TimeControl
	/// box, while y, width and height stay 5, 120 and 30.
	/// </summary>
	[NonSerialized] public static Rect cinematicButtonsRect;

	public GUISkin CinemaSkin;

	public Transform CinematicC1;

	public Transform CinematicC2;

	public Transform CinematicC3;

	public Transform CinematicTrans1;

	public Transform CinematicTrans2;

	public Transform CinematicTrans3;

	/// <summary>
	/// Angle and distance saved per slot by SetCinematicCamera, so ToggleCinematic can restart
	/// KeepAngle with the same framing.
	/// </summary>
	protected Vector3 Euler1;

	protected Vector3 Euler2;

	protected Vector3 Euler3;

	protected float Dist1;

	protected float Dist2;

	protected float Dist3;

	public int CameraNumbActive;

	/// <summary>
	/// Slot last switched on by ToggleCinematic, or -1 after Update turns the cinematics off
	/// because the mouse left the buttons.
	/// </summary>
	public int LastCameraNumbActive;

	/// <summary>
	/// One flag per slot; ToggleCinematic clears all three and sets only the chosen one.
	/// </summary>
	public bool[] CameraToggle;

	/// <summary>
	/// Time.time when each slot was last filled; once all three are in use, AddNewView replaces the
	/// slot with the smallest value.
	/// </summary>
	public float[] TimeCreated;

	public GameObject GridView;

	public CameraClickLookAt2 InputC;

	private bool buttonDown;

	/// <summary>
	/// Handle to the running KeepAngle coroutine, kept so it can be stopped before another starts.
	/// </summary>
	private IEnumerator keepAngleRoutine;

	public Camera currentCam;

	public bool OverCam;

	/// <summary>
	/// True during TemporaryShowCinematic's ten-second window; it suppresses the mouse-leave
	/// shutdown in Update and stops AllCinematicOff from clearing ShowRenderTexture.
	/// </summary>
	public bool ShowingTemp;

	public bool showGui;

	public bool ShowRenderTexture;

	public Rect cinematicImageRect;

	public Rect cinematicImageRectBox;

	protected Rect LastRect;

	public RenderTexture cinematicTexture;

	public Texture2D BackTexture;

	public Texture2D BorderTexture;

	public SwitchCamera()
	{
            // One array entry per cinematic slot; the rects start at 150 by 150 and are
            // repositioned by SetupCinematicWindows.
            this.CameraToggle = new bool[3];
            this.TimeCreated = new float[3];
            this.cinematicImageRect = new Rect(179.3f, 78.6f, 150, 150);
            this.cinematicImageRectBox = new Rect(179.3f, 78.6f, 150, 150);
        }

	static SwitchCamera()
	{
            SwitchCamera.cinematicButtonsRect = new Rect(0, 5, 120, 30);
        }

	public virtual void Start()
	{
            // Cameras and the grid view are found by object name, so those names must exist in the
            // scene when Start runs.
            this.MainCamera = GameObject.Find("CombatCamera").camera;
            this.MapCamera = GameObject.Find("CameraOver").camera;
            this.OverCam = false;
            this.InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
            this.currentCam = GameObject.Find("CombatCamera").camera;
            this.GridView = GameObject.Find("Grid").transform.Find("GridView").gameObject;
            this.GridView.active = false;
            this.SetWindows();
            this.CinematicC1 = GameObject.Find("Cameras").transform.Find("CinematicCamera1").transform;
            this.CinematicC2 = GameObject.Find("Cameras").transform.Find("CinematicCamera2").transform;
            this.CinematicC3 = GameObject.Find("Cameras").transform.Find("CinematicCamera3").transform;
        }

	public virtual void SetWindows()
	{
		this.StartCoroutine_Auto(this.SetupCinematicWindows());
	}

	public virtual IEnumerator SetupCinematicWindows()
	{
            // Waits 0.1 s before reading the Box property of the TimeControl component on this
            // object.
            yield return new WaitForSeconds(0.1f);
            object timeBox = UnityRuntimeServices.GetProperty(this.transform.GetComponent("TimeControl"), "Box");
            object timeBoxX = UnityRuntimeServices.GetProperty(timeBox, "x");
            // The buttons end one pixel left of that box. For Box.x 500 and width 120, x becomes
            // 379. The image's right edge lines up with the buttons, so its x is 379 + 120 - 150 =
            // 349 and its y is 40.
            object buttonsX = RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Subtraction", timeBoxX, SwitchCamera.cinematicButtonsRect.width), 1);
            SwitchCamera.cinematicButtonsRect.x = RuntimeServices.UnboxSingle(buttonsX);
            this.cinematicImageRect.x = ((SwitchCamera.cinematicButtonsRect.x + SwitchCamera.cinematicButtonsRect.width) - this.cinematicImageRect.width);
            this.cinematicImageRect.y = 40;
            // The border box copies the image rect and grows one pixel on each side, e.g. 348, 39,
            // 152 by 152, so OnGUI draws a one-pixel frame around the image.
            this.cinematicImageRectBox = this.cinematicImageRect;
            this.cinematicImageRectBox.x = (this.cinematicImageRectBox.x - 1);
            this.cinematicImageRectBox.width = (this.cinematicImageRectBox.width + 2);
            this.cinematicImageRectBox.y = (this.cinematicImageRectBox.y - 1);
            this.cinematicImageRectBox.height = (this.cinematicImageRectBox.height + 2);
        }

	public virtual void ChangeCam()
	{
            if (!this.MainCamera)
            {
                this.MainCamera = GameObject.Find("CombatCamera").camera;
            }
            if (!this.MapCamera)
            {
                this.MapCamera = GameObject.Find("CameraOver").camera;
            }
            // Both enabled flags are flipped, so the cameras stay mutually exclusive only if
            // exactly one was on before; the main camera's new state picks the branch.
            this.MainCamera.camera.enabled = (!this.MainCamera.camera.enabled);
            this.MapCamera.camera.enabled = (!this.MapCamera.camera.enabled);
            if (this.MainCamera.camera.enabled)
            {
                this.currentCam = this.MainCamera.camera;
                this.OverCam = false;
                this.GridView.active = false;
                // Each overlay object is optional: it is messaged only if found by name, and no
                // receiver is required.
                if (GameObject.Find("MapTags"))
                {
                    GameObject.Find("MapTags").BroadcastMessage("EnableData", false, SendMessageOptions.DontRequireReceiver);
                }
                if (GameObject.Find("PlacesOfInterest"))
                {
                    GameObject.Find("PlacesOfInterest").BroadcastMessage("EnableData", false, SendMessageOptions.DontRequireReceiver);
                }
            }
            else
            {
                this.OverCam = true;
                this.currentCam = this.MapCamera.camera;
                this.GridView.active = true;
                if (GameObject.Find("MapTags"))
                {
                    GameObject.Find("MapTags").BroadcastMessage("EnableData", true, SendMessageOptions.DontRequireReceiver);
                }
                if (GameObject.Find("PlacesOfInterest"))
                {
                    GameObject.Find("PlacesOfInterest").BroadcastMessage("EnableData", true, SendMessageOptions.DontRequireReceiver);
                }
                this.MapCamera.SendMessage("SetFocusOnPlayerIfSelected", SendMessageOptions.DontRequireReceiver);
            }
        }

	public virtual void Update()
	{
            if (!this.GridView)
            {
                this.GridView = GameObject.Find("Grid").transform.Find("GridView").gameObject;
            }
            if (this.showGui && !GUITest.GetInstance().HideObjectGui && !this.ShowingTemp)
            {
                // Input.mousePosition starts at the bottom-left while GUI rects start at the
                // top-left, so y is flipped. On a 600-pixel screen, mouse y 590 becomes 10, inside
                // the button band from 5 to 35.
                if (!SwitchCamera.cinematicButtonsRect.Contains(new Vector2(Input.mousePosition.x, (Screen.height - Input.mousePosition.y))))
                {
                    // Leaving the buttons outside a temporary showing turns every cinematic off
                    // and forgets the last active slot.
                    this.LastCameraNumbActive = -1;
                    this.AllCinematicOff();
                }
                else
                {
                    this.InputC.MouseOver2dGUI();
                }
            }
            // With no targets left, for instance after they were destroyed, the preview is hidden.
            if (!this.CinematicTrans1 && !this.CinematicTrans2 && !this.CinematicTrans3)
            {
                this.ShowRenderTexture = false;
            }
        }

	/// <summary>
	/// Swaps the target in every slot that points at CameraLookAt. The slot's camera position,
	/// stored angle and distance stay as they are. A KeepAngle already running keeps following the
	/// transform it was given until ToggleCinematic restarts it.
	/// </summary>
	public virtual void ReplaceView(Transform CameraLookAt, Transform NewLookAt)
	{
            if (this.CinematicTrans1 == CameraLookAt)
            {
                this.CinematicTrans1 = NewLookAt;
            }
            if (this.CinematicTrans2 == CameraLookAt)
            {
                this.CinematicTrans2 = NewLookAt;
            }
            if (this.CinematicTrans3 == CameraLookAt)
            {
                this.CinematicTrans3 = NewLookAt;
            }
        }

	public virtual void AddNewView(Transform CameraLookAt, float MessageZoom, Vector3 CamEuler)
	{
            // Slots fill in order 0, 1, 2, and the new view is shown at once through
            // TemporaryShowCinematic.
            if (!this.CinematicTrans1)
            {
                this.SetCinematicCamera(0, CameraLookAt, CamEuler, MessageZoom);
                this.StartCoroutine_Auto(this.TemporaryShowCinematic(0));
            }
            else
            {
                if (!this.CinematicTrans2)
                {
                    this.SetCinematicCamera(1, CameraLookAt, CamEuler, MessageZoom);
                    this.StartCoroutine_Auto(this.TemporaryShowCinematic(1));
                }
                else
                {
                    if (!this.CinematicTrans3)
                    {
                        this.SetCinematicCamera(2, CameraLookAt, CamEuler, MessageZoom);
                        this.StartCoroutine_Auto(this.TemporaryShowCinematic(2));
                    }
                    else
                    {
                        // All slots are full, so the oldest is picked. The test keeps times less
                        // than or equal to the running minimum, so ties go to the later slot; for
                        // TimeCreated 12, 5, 9 it picks slot 1. If every time exceeded 500000,
                        // slot 0 would be used by default.
                        float oldestTime = 500000f;
                        int oldestSlot = default(int);
                        for (int i = 0; i < this.TimeCreated.Length; i++)
                        {
                            if (!(oldestTime < this.TimeCreated[i]))
                            {
                                oldestSlot = i;
                                oldestTime = this.TimeCreated[i];
                            }
                        }
                        this.SetCinematicCamera(oldestSlot, CameraLookAt, CamEuler, MessageZoom);
                        this.StartCoroutine_Auto(this.TemporaryShowCinematic(oldestSlot));
                    }
                }
            }
        }

	/// <summary>
	/// Places the slot's camera at the target minus its forward vector times dist, so it faces the
	/// target from dist away. With Euler zero, forward is (0,0,1), and a target at the origin with
	/// dist 5 puts the camera at (0,0,-5). Numbers other than 0, 1 or 2 change nothing.
	/// </summary>
	public virtual void SetCinematicCamera(int CamNumb, Transform trans, Vector3 Euler, float dist)
	{
            if (CamNumb == 0)
            {
                this.CinematicTrans1 = trans;
                this.CinematicC1.eulerAngles = Euler;
                this.CinematicC1.position = (this.CinematicTrans1.position - (this.CinematicC1.forward * dist));
                this.TimeCreated[0] = Time.time;
                this.Euler1 = Euler;
                this.Dist1 = dist;
            }
            if (CamNumb == 1)
            {
                this.CinematicTrans2 = trans;
                this.CinematicC2.eulerAngles = Euler;
                this.CinematicC2.position = (this.CinematicTrans2.position - (this.CinematicC2.forward * dist));
                this.TimeCreated[1] = Time.time;
                this.Euler2 = Euler;
                this.Dist2 = dist;
            }
            if (CamNumb == 2)
            {
                this.CinematicTrans3 = trans;
                this.CinematicC3.eulerAngles = Euler;
                this.CinematicC3.position = (this.CinematicTrans3.position - (this.CinematicC3.forward * dist));
                this.TimeCreated[2] = Time.time;
                this.Euler3 = Euler;
                this.Dist3 = dist;
            }
        }

	/// <summary>
	/// Each call runs its own ten-second timer, so when views arrive in quick succession, the first
	/// timer to end clears ShowingTemp for all of them.
	/// </summary>
	public virtual IEnumerator TemporaryShowCinematic(int numb)
	{
            this.ShowingTemp = true;
            this.ToggleCinematic(numb);
            this.ShowRenderTexture = true;
            yield return new WaitForSeconds(10f);
            this.ShowingTemp = false;
            yield break;
        }

	/// <summary>
	/// Passing -1 only turns everything off and clears the toggles; any other value outside 0 to 2
	/// throws when CameraToggle is indexed.
	/// </summary>
	public virtual void ToggleCinematic(int numb)
	{
            this.AllCinematicOff();
            // The running KeepAngle follower is stopped through its IEnumerator, so only one runs.
            if (this.keepAngleRoutine != null)
            {
                this.StopCoroutine(this.keepAngleRoutine);
                this.keepAngleRoutine = null;
            }
            this.CameraToggle[0] = false;
            this.CameraToggle[1] = false;
            this.CameraToggle[2] = false;
            if (numb != -1)
            {
                // Showing a cinematic also turns showGui on, so OnGUI starts drawing the buttons
                // and preview.
                this.showGui = true;
                this.CameraToggle[numb] = true;
                if (numb == 0)
                {
                    this.CinematicC1.gameObject.SetActive(true);
                    this.keepAngleRoutine = this.KeepAngle(this.CinematicC1, this.CinematicTrans1, this.Euler1, this.Dist1);
                    this.StartCoroutine(this.keepAngleRoutine);
                }
                if (numb == 1)
                {
                    this.CinematicC2.gameObject.SetActive(true);
                    this.keepAngleRoutine = this.KeepAngle(this.CinematicC2, this.CinematicTrans2, this.Euler2, this.Dist2);
                    this.StartCoroutine(this.keepAngleRoutine);
                }
                if (numb == 2)
                {
                    this.CinematicC3.gameObject.SetActive(true);
                    this.keepAngleRoutine = this.KeepAngle(this.CinematicC3, this.CinematicTrans3, this.Euler3, this.Dist3);
                    this.StartCoroutine(this.keepAngleRoutine);
                }
                this.ShowRenderTexture = true;
                this.LastCameraNumbActive = numb;
            }
        }

	/// <summary>
	/// Each frame reapplies the stored angle and distance, so the camera follows the moving target.
	/// The loop ends once the target is destroyed, which Unity's Object bool conversion reports as
	/// false.
	/// </summary>
	public virtual IEnumerator KeepAngle(Transform CinematicCamera, Transform CinematicTrans, Vector3 Euler, float dist)
	{
		while (true)
		{
			if (!CinematicTrans)
			{
				break;
			}
			CinematicCamera.eulerAngles = Euler;
			CinematicCamera.position = CinematicTrans.position - CinematicCamera.forward * dist;
			yield return null;
		}
	}

	/// <summary>
	/// Deactivates all three camera objects; the preview flag survives while a temporary showing
	/// runs.
	/// </summary>
	public virtual void AllCinematicOff()
	{
		this.CinematicC1.gameObject.SetActive(false);
		this.CinematicC2.gameObject.SetActive(false);
		this.CinematicC3.gameObject.SetActive(false);
		if (!this.ShowingTemp)
		{
			this.ShowRenderTexture = false;
		}
	}

	public virtual void CinematicCameraView(int numb)
	{
		this.CameraNumbActive = numb;
		this.MainCamera.camera.enabled = false;
		this.MapCamera.camera.enabled = false;
	}

	/// <summary>
	/// Draws nothing unless showGui is set and GUITest is not hiding object GUI.
	/// </summary>
	public virtual void OnGUI()
	{
            if (this.showGui)
            {
                if (!GUITest.GetInstance().HideObjectGui)
                {
                    GUI.skin = this.CinemaSkin;
                    // Buttons are laid out left to right in the shared rect, and only filled slots
                    // get one.
                    GUILayout.BeginArea(SwitchCamera.cinematicButtonsRect);
                    GUILayout.BeginHorizontal(new GUILayoutOption[0]);
                    if (this.CinematicTrans1)
                    {
                        GUILayout.Label(string.Empty, "Cinematic1", new GUILayoutOption[0]);
                        this.LastRect = GUILayoutUtility.GetLastRect();
                        // Hovering a button switches to that cinematic, and a mouse event over it
                        // also moves the combat camera to that cinematic's viewpoint.
                        if (this.LastRect.Contains(Event.current.mousePosition))
                        {
                            this.ToggleCinematic(0);
                            if ((Event.current != null) && Event.current.isMouse)
                            {
                                this.MoveCameraTo(this.CinematicC1, this.CinematicTrans1);
                            }
                        }
                    }
                    if (this.CinematicTrans2)
                    {
                        GUILayout.Label(string.Empty, "Cinematic2", new GUILayoutOption[0]);
                        this.LastRect = GUILayoutUtility.GetLastRect();
                        if (this.LastRect.Contains(Event.current.mousePosition))
                        {
                            this.ToggleCinematic(1);
                            if ((Event.current != null) && Event.current.isMouse)
                            {
                                this.MoveCameraTo(this.CinematicC2, this.CinematicTrans2);
                            }
                        }
                    }
                    if (this.CinematicTrans3)
                    {
                        GUILayout.Label(string.Empty, "Cinematic3", new GUILayoutOption[0]);
                        this.LastRect = GUILayoutUtility.GetLastRect();
                        if (this.LastRect.Contains(Event.current.mousePosition))
                        {
                            this.ToggleCinematic(2);
                            if ((Event.current != null) && Event.current.isMouse)
                            {
                                this.MoveCameraTo(this.CinematicC3, this.CinematicTrans3);
                            }
                        }
                    }
                    GUILayout.EndHorizontal();
                    GUILayout.EndArea();
                    if (this.ShowRenderTexture)
                    {
                        // Drawn in order border, backdrop, then render texture, so only the
                        // border's one-pixel edge stays visible.
                        GUI.DrawTexture(this.cinematicImageRectBox, this.BorderTexture);
                        GUI.DrawTexture(this.cinematicImageRect, this.BackTexture);
                        GUI.DrawTexture(this.cinematicImageRect, this.cinematicTexture);
                    }
                }
            }
        }

	/// <summary>
	/// Hands the view to the combat camera. Input is paused through DisableInputTemp with 2
	/// seconds, and SmoothMoveToo receives the cinematic camera's transform. MouseOrbit gets that
	/// camera's pitch, yaw and distance to the target, so orbiting resumes from the same framing.
	/// </summary>
	public virtual void MoveCameraTo(Transform CamTrans, Transform trans)
	{
            GameObject.Find("CombatCamera").transform.SendMessage("DisableInputTemp", 2f, SendMessageOptions.DontRequireReceiver);
            GameObject.Find("CombatCamera").transform.SendMessage("SmoothMoveToo", CamTrans, SendMessageOptions.DontRequireReceiver);
            float x = CamTrans.transform.eulerAngles.x;
            float y = CamTrans.transform.eulerAngles.y;
            ((MouseOrbit)GameObject.Find("CombatCamera").transform.GetComponent(typeof(MouseOrbit))).SetSelfXY(x, y, true);
            ((MouseOrbit)GameObject.Find("CombatCamera").transform.GetComponent(typeof(MouseOrbit))).TargetDistance = Vector3.Distance(CamTrans.transform.position, trans.position);
            trans = null;
        }
}
