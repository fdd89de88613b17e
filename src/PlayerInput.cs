using UnityEngine;

/// <summary>
/// One instance sits on each on-screen button, and buttonType picks which PlayerController action
/// it drives. Touch, mouse and keyboard all end in a SendMessage("OnPress") on this same
/// GameObject.
/// </summary>
public class PlayerInput : MonoBehaviour
{
    public enum ButtonTypes
    {
        Left,
        Right,
        Kick,
        Jump,
        PowerUp,
        None
    };

    // ButtonTypes has the type of button that is assigned in the inspector to TouchInput Script
    public ButtonTypes buttonType = ButtonTypes.None;
    // this target GameObject has all the movements script and controller
    public GameObject target;
    /// <summary>
    /// Set once in Start. OnPress calls it without a null check, so a target with no
    /// PlayerController will fail on the first press.
    /// </summary>
    private PlayerController script;
	// all the bools regarding if any of the buttons are pressed
    private bool leftButtonPressed = false;
    /// <summary>
    /// The flags record the last state sent, so OnPress(true) and OnPress(false) are each sent once
    /// per change rather than every frame the input is held.
    /// </summary>
    private bool rightButtonPressed = false;
    private bool kickButtonPressed = false;
    private bool jumpButtonPressed = false;
    private bool powerUpButtonPressed = false;
    // get the position of the mouse
    private Vector3 mousePosition;
    // when the player gets an ability, the button is turned on
    // and this bool allows you to know that
	// is the power up allowed
    public bool powerUpAllowed;
    /// <summary>
    /// Read only when buttonType is PowerUp. For other button types it may be null without harm,
    /// because Update tests buttonType before isEnabled.
    /// </summary>
    UIButton powerUpButton;

    void Start()
    {
        // target must be assigned in the inspector. GetComponent on a null target throws before
        // the error log below can run.
        script = target.GetComponent<PlayerController>();
        if (script == null)
            Debug.LogError("Error: Target needs a PlayerController assigned!");
        // A UIButton is expected only on the PowerUp button. See the check order in Update.
        powerUpButton = gameObject.GetComponent<UIButton>();
    }

    /// <summary>
    /// point is in world space from the layer-8 camera, so it can be tested against this button's
    /// collider bounds. A hit sends one press. A miss releases only while fewer than two fingers
    /// are down, so a second finger on another button does not release this one.
    /// </summary>
    void ProcessTouchAtPoint(Vector2 point) {
        // bounds.Contains tests all three axes, so the collider's z extent must include the z of
        // the converted point.
        if (gameObject.GetComponent<Collider>().bounds.Contains(point)) {
            // Left Button
            if (buttonType == ButtonTypes.Left && !leftButtonPressed) {
                leftButtonPressed = true;
                SendMessage("OnPress", true);
            }

            // Right Button
            if (buttonType == ButtonTypes.Right && !rightButtonPressed) {
                rightButtonPressed = true;
                SendMessage("OnPress", true);
            }

            // Kick Button
            if (buttonType == ButtonTypes.Kick && !kickButtonPressed) {
                kickButtonPressed = true;
                SendMessage("OnPress", true);
            }

            // Jump Button
            if (buttonType == ButtonTypes.Jump && !jumpButtonPressed) {
                jumpButtonPressed = true;
                SendMessage("OnPress", true);
            }

            // Power Up Button
            if (buttonType == ButtonTypes.PowerUp && !powerUpButtonPressed) {
                powerUpButtonPressed = true;
                SendMessage("OnPress", true);
            }
        }
        // OJO AL PULSAR EL BOTON CON EL RATON HACE UN PRESS FALSE CUANDO SE MUEVE EL DEDO CON LA PANTALLA
        // TACTIL -- CORRIGIENDO PROBLEMA
        else if (Input.touches.Length < 2) {
            // Left Button
            if (buttonType == ButtonTypes.Left && leftButtonPressed) {
                // The release here only comes from a touch that begins outside this button, or a
                // held mouse outside it. A finger that stays down and leaves the button does not
                // pass through this branch.
                leftButtonPressed = false;
                SendMessage("OnPress", false);
            }
            
            // Right Button
            if (buttonType == ButtonTypes.Right && rightButtonPressed) {
                rightButtonPressed = false;
                SendMessage("OnPress", false);
            }
            
            // Kick Button
            if (buttonType == ButtonTypes.Kick && kickButtonPressed) {
                kickButtonPressed = false;
                SendMessage("OnPress", false);
            }
            
            // Jump Button
            if (buttonType == ButtonTypes.Jump && jumpButtonPressed) {
                jumpButtonPressed = false;
                SendMessage("OnPress", false);
            }
            
            // Power Up Button
            if (buttonType == ButtonTypes.PowerUp && powerUpButtonPressed) {
                powerUpButtonPressed = false;
                SendMessage("OnPress", false);
            }
        }
    }

    # region NoKeyPressed -- Defines the behaviour when any button is pressed
    /// <summary>
    /// Maps the keyboard and gamepad axes and buttons to the on-screen buttons
    /// when there is no touch or mouse input.
    /// </summary>
    void NoKeyPressed()
    {
        // Horizontal Button LEFT
        if (Input.GetAxisRaw("Horizontal") == -1) {
            // Exact comparison with -1. With GetAxisRaw a keyboard gives exactly -1, 0 or 1, but a
            // partly tilted analog stick does not count as pressed.
            if (!leftButtonPressed)
            {
                // All five flags are tracked on every instance, but OnPress is sent only for the
                // matching buttonType. Flags set by touch are cleared here once no key is held,
                // and that sends OnPress(false).
                leftButtonPressed = true;
                if (buttonType == ButtonTypes.Left)
                    SendMessage("OnPress", true);
            }
        }
        else
        {
            if (leftButtonPressed)
            {
                leftButtonPressed = false;
                if (buttonType == ButtonTypes.Left)
                    SendMessage("OnPress", false);
            }
        }

        // Horizontal Button RIGHT
        if (Input.GetAxisRaw("Horizontal") == 1)
        {
            if (!rightButtonPressed)
            {
                rightButtonPressed = true;
                if (buttonType == ButtonTypes.Right)
                    SendMessage("OnPress", true);
            }
        }
        else
        {
            if (rightButtonPressed)
            {
                rightButtonPressed = false;
                if (buttonType == ButtonTypes.Right)
                    SendMessage("OnPress", false);
            }
        }

        // Kick Button
        if (Input.GetButton("Fire2") || Input.GetButton("Fire3"))
        {
            if (!kickButtonPressed)
            {
                kickButtonPressed = true;
                if (buttonType == ButtonTypes.Kick)
                    SendMessage("OnPress", true);
            }
        }
        else
        {
            if (kickButtonPressed)
            {
                kickButtonPressed = false;
                if (buttonType == ButtonTypes.Kick)
                    SendMessage("OnPress", false);
            }
        }
        
        // Jump Button
        if (Input.GetButton("Jump") || Input.GetAxisRaw("Vertical") == 1)
        {
            if (!jumpButtonPressed)
            {
                jumpButtonPressed = true;
                if (buttonType == ButtonTypes.Jump)
                    SendMessage("OnPress", true);
            }
        }
        else
        {
            if (jumpButtonPressed)
            {
                jumpButtonPressed = false;
                if (buttonType == ButtonTypes.Jump)
                    SendMessage("OnPress", false);
            }
        }
        
        // Power Up Button
        if (Input.GetButton("Fire1"))
        {
            if (!powerUpButtonPressed)
            {
                powerUpButtonPressed = true;
                if (buttonType == ButtonTypes.PowerUp)
                    SendMessage("OnPress", true);
            }
        }
        else
        {
            if (powerUpButtonPressed)
            {
                powerUpButtonPressed = false;
                if (buttonType == ButtonTypes.PowerUp)
                    SendMessage("OnPress", false);
            }
        }
    }
    # endregion


    /// <summary>
    /// Order matters. The power-up enable state is synced first. Then touches take priority over
    /// the mouse, and the keyboard path runs only when neither is active. A held mouse button
    /// therefore suppresses keyboard releases.
    /// </summary>
    void Update()
    {
        // If the power up button is active...
        if (powerUpAllowed && buttonType == ButtonTypes.PowerUp && !powerUpButton.isEnabled)
        {
            // The check only writes isEnabled when the value differs, so NGUI state is not reset
            // every frame.
            powerUpButton.isEnabled = true;
        }
        else if (!powerUpAllowed && buttonType == ButtonTypes.PowerUp && powerUpButton.isEnabled)
        {
            powerUpButton.isEnabled = false;
        }

        // checks if the screen is touch (for touch devices) or when the mouse button 0 is pressed
        if (Input.touches.Length > 0)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                // Only touches in the Began phase are processed. Moved or held touches are ignored
                // here, and the NGUI drag callbacks below cover them.
                if (Input.touches[i].phase == TouchPhase.Began)
                {
                    // Layer 8 is the layer whose camera renders these buttons. Its world point
                    // matches the collider bounds tested in ProcessTouchAtPoint.
                    ProcessTouchAtPoint(NGUITools.FindCameraForLayer(8).ScreenToWorldPoint(Input.touches[i].position));
                }
            }
        }
        else if (Input.GetMouseButton(0))
        {
            // Called every frame the mouse button is held. The pressed flags stop repeated
            // OnPress(true) calls.
            ProcessTouchAtPoint(NGUITools.FindCameraForLayer(8).ScreenToWorldPoint(Input.mousePosition));
        }
        else
        {
            NoKeyPressed();
        }		
    }


    /// Sends a press/depress info to the driver script.
    public void OnPress(bool isDown)
    {
        // If the buttonType is Left, pass the press to the Left function in the driver
        if (buttonType == ButtonTypes.Left)
            script.Left(isDown);

        // Right buttonType (similar to Left pass)
        if (buttonType == ButtonTypes.Right)
            script.Right(isDown);

        // Kick buttonType (similar to Left pass)
        if (buttonType == ButtonTypes.Kick)
            script.Kick(isDown);
        
        // Jump buttonType (similar to Left pass)
        if (buttonType == ButtonTypes.Jump)
            script.Jump(isDown);
        
        // Power up buttonType (similar to Left pass)
        if (buttonType == ButtonTypes.PowerUp)
            script.PowerUp(isDown);
    }
    
    /// <summary>
    /// NGUI drag callback. When a finger slides onto a button, a press is sent to the object now
    /// under the touch, so moving between buttons switches action without lifting the finger.
    /// </summary>
    void OnDragOver(GameObject buttonDragOut)
    {
        if (UICamera.currentTouch != null && UICamera.currentTouch.current != null)
            UICamera.currentTouch.current.SendMessage("OnPress", true);
    }
    
    /// <summary>
    /// Counterpart of OnDragOver. It releases the object the touch last pressed, so the previous
    /// button does not stay held.
    /// </summary>
    void OnDragOut(GameObject buttonDragOut)
    {
        if (UICamera.currentTouch != null && UICamera.currentTouch.last != null)
            UICamera.currentTouch.last.SendMessage("OnPress", false);

    }
}
