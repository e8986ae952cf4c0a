/*
 * Steers one of two characters that hover at a fixed height around a shared camera target, and
 * stretches a beam with its box collider between them. Start caches components, places the
 * character at the spawn point and arms a one-time snap for the first Update. Each Update picks a
 * target point, either beside the first CamTarget (scheme 0) or under the joystick (scheme 1),
 * moves toward it, sets engine sound from the speed relative to the target, and rebuilds the beam.
 * Each player's instance writes only its own end of the beam lines. EnableHC, DisableHC and
 * OnEndGame change the mode or stop the component.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(CharacterController))]
public class TopDownControls : MonoBehaviour
{
    public GSJoystick moveJoystick;
    public Camera Cam;
    public float MinSize;
    public float soundvol;
    public Transform cameraPivot;
    public Transform cameraTransform;
    public float hoverheight;
    public GameObject OtherChar;
    public GameObject BeamEffect;
    public GameObject BeamEffect2;
    public GameObject BeamCollision;
    public int ControlScheme;
    public float speed = 10.0f;
    public float jumpSpeed = 8.0f;
    public float beamsize = 5.0f;
    public float beamresizespeed = 1.0f;
    private int JustStarted;
    public float inAirMultiplier = 0.25f;
    public Vector2 rotationSpeed = new Vector2(50, 25);
    private Transform thisTransform;
    private CharacterController character;
    public Vector3 velocity;
    private bool canJump = true;
    /// <summary>
    /// Only index 0 is read, so Update and FaceMovementDirection need at least one CamTarget in the
    /// scene.
    /// </summary>
    private CamTarget[] CT;

    public virtual void Start()
    {
        thisTransform = (Transform)GetComponent(typeof(Transform));
        character = (CharacterController)GetComponent(typeof(CharacterController));
        CT = (CamTarget[])UnityEngine.Object.FindObjectsOfType(typeof(CamTarget));
        var PS = GameObject.Find("PlayerSpawn");
        // The preference is stored as whole steps; the default of 2 gives a volume of 1.0.
        soundvol = PlayerPrefs.GetInt("SoundLevel", 2) * 0.5f;
        if (PS) thisTransform.position = PS.transform.position;
        JustStarted = 1;
    }

    public virtual void AdjustVolume() => soundvol = PlayerPrefs.GetInt("SoundLevel", 2) * 0.5f;

    public virtual void EnableHC() => ControlScheme = 1;
    public virtual void DisableHC() => ControlScheme = 0;

    public virtual void FaceMovementDirection()
    {
        var H = default(Vector3);
        // The CamTarget velocity is two-dimensional, and its y becomes world z. Below 0.1 the
        // facing stays unchanged, so a near-zero vector is never normalized.
        H.x = CT[0].GetVelocity().x;
        H.z = CT[0].GetVelocity().y;
        H.y = 0;
        if (!(H.magnitude <= 0.1f)) thisTransform.forward = H.normalized;
    }

    public virtual void OnEndGame()
    {
        audio.Stop();
        // Disabling the component stops Update, which freezes both movement and the beam.
        enabled = false;
    }

    public virtual void Update()
    {
        var V2 = cameraPivot.transform.position - Cam.transform.position;
        var mTarget = default(Vector3);
        LineRenderer lr = null;
        LineRenderer lr2 = null;
        Component b = null;
        BoxCollider bc = null;
        // While time is scaled below 0.9, for example when paused, nothing moves and the sound is
        // not adjusted.
        if (!(Time.timeScale >= 0.9f)) return;
        velocity.y = 0;
        var diff = new Vector2(velocity.x, velocity.z) - CT[0].velocity;
        // Volume builds on its own previous value. Each frame it rises by 0.01 per unit of
        // relative speed above 4 and falls when the speed is below 4. Pitch runs from 0.9 at rest
        // to 1.1 at a relative speed of 10; a speed of 5 gives 1.0.
        audio.volume = soundvol * 0.8f * Mathf.Clamp01(audio.volume + 0.01f * (diff.magnitude - 4));
        audio.pitch = 0.9f + 0.2f * Mathf.Clamp01(0.1f * Mathf.Abs(diff.magnitude));
        if (ControlScheme == 0)
        {
            var move = default(Vector3);
            // CamTarget's angle is in radians. Player1 aims half a beam length to the target's
            // left and Player2 aims the same distance to its right. With beamsize 5, each stands
            // 2.5 units from the target.
            if (name == "Player1") move = Quaternion.AngleAxis(CT[0].ang * 180 / Mathf.PI, Vector3.up) * new Vector3(-beamsize * 0.5f, 0, 0) + CT[0].transform.position;
            velocity = speed * (move - character.transform.position);
            if (name == "Player2") move = Quaternion.AngleAxis(CT[0].ang * 180 / Mathf.PI, Vector3.up) * new Vector3(beamsize * 0.5f, 0, 0) + CT[0].transform.position;
            velocity = speed * (move - character.transform.position);
        }
        var newmove = character.transform.position;
        if (ControlScheme == 1 && OtherChar != null)
        {
            // The stick's x is pulled toward the screen centre by a factor that depends on its
            // height. At the bottom of the screen, x moves halfway to the centre; at 0.625 of the
            // screen height it is unchanged. Depth is the distance from the camera to the pivot.
            newmove = Cam.ScreenToWorldPoint(new Vector3(moveJoystick.position.x + (0.8f*moveJoystick.position.y / Screen.height - 0.5f) * (moveJoystick.position.x - Screen.width * 0.5f),moveJoystick.position.y, V2.magnitude));
            velocity = speed * (newmove - character.transform.position);
        }
        // Both axes widen or narrow the gap, and the result is kept between 2 and 12.
        beamsize += Input.GetAxis("Vertical") * beamresizespeed;
        beamsize += Input.GetAxis("Horizontal") * beamresizespeed;
        if (!(beamsize >= 2)) beamsize = 2;
        if (!(beamsize <= 12)) beamsize = 12;
        velocity.y = 0;
        var v = velocity * Time.smoothDeltaTime;
        v.y = 0;
        mTarget = character.transform.position + v;
        mTarget.y = hoverheight;
        // Only the first Update places the character at newmove directly, without easing, at hover
        // height; without the stick that is where it stands.
        if (JustStarted != 0)
        {
            newmove.y = hoverheight;
            character.transform.position = newmove;
            JustStarted = 0;
        }

        else
            character.transform.position = mTarget;

        BeamEffect2 = GameObject.Find("Beam2");
        BeamEffect = GameObject.Find("Beam");
        // Both beam objects are looked up by name every frame; if either is missing, the beam step
        // and the facing update are skipped.
        if (BeamEffect == null || BeamEffect2 == null) return;
        if (BeamEffect != null) lr = BeamEffect.GetComponent(typeof(LineRenderer)) as LineRenderer;
        if (BeamEffect2 != null) lr2 = BeamEffect2.GetComponent(typeof(LineRenderer)) as LineRenderer;
        b = BeamCollision.GetComponent(typeof(BoxCollider));
        bc = b.collider as BoxCollider;
        var midpt = default(Vector3);
        var dest = default(Vector3);
        midpt = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
        dest = new Vector3(OtherChar.transform.position.x, OtherChar.transform.position.y, OtherChar.transform.position.z);
        var dist = (OtherChar.transform.position - character.transform.position).magnitude;
        // The collider's x length spans the two characters, with a fixed height of 2 and a depth
        // of 0.5.
        var s = bc.size;
        s.x = dist;
        bc.size = s;
        int height = 2;
        var s2 = bc.size;
        s2.y = height;
        bc.size = s2;
        float Wid = 0.5f;
        var s3 = bc.size;
        s3.z = Wid;
        bc.size = s3;
        // When the other character is Player1, this instance owns line endpoint 1; otherwise it
        // owns endpoint 0.
        if (OtherChar.name == "Player1")
        {
            lr.SetPosition(1, midpt);
            lr2.SetPosition(1, midpt);
            // The cross product with up lies flat and at right angles to the beam, so after
            // LookRotation the collider's local x axis lies along the beam.
            BeamCollision.transform.rotation = Quaternion.LookRotation(Vector3.Cross(midpt - dest, Vector3.up));
        }
        else
        {
            lr.SetPosition(0, midpt);
            lr2.SetPosition(0, midpt);
            BeamCollision.transform.rotation = Quaternion.LookRotation(Vector3.Cross(dest - midpt, Vector3.up));
        }

        BeamCollision.transform.position = (midpt + dest) * 0.5f;
        FaceMovementDirection();
    }
}
