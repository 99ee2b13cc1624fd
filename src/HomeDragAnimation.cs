/*
 * Moves a target object in step with this object's own Animation, as a single shared instance that
 * Awake registers. Play records the target's start position and starts the clip. Each Update
 * offsets the target from that start by this transform's position and copies this transform's
 * scale. Stop restores the start position and unit scale, but a clip that ends by itself just
 * releases the target where it last was.
 */
using UnityEngine;

public class HomeDragAnimation : MonoBehaviour
{
    private static HomeDragAnimation _this;
    GameObject TargetObj;

    Animation mAnimation;
    Vector3 startPos;
    bool EnablePlay;

    public static HomeDragAnimation Instance
    {
        get
        {
            return _this;
        }
    }

    public void Play(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        if (TargetObj != null)
        {
            Stop();
        }

        TargetObj = obj;
        startPos = obj.transform.position;
        mAnimation.Play();
        EnablePlay = true;
    }

    public void Stop()
    {
        if (TargetObj == null)
        {
            return;
        }
        mAnimation.Stop();

        TargetObj.transform.position = startPos;
        TargetObj.transform.localScale = Vector3.one;
        TargetObj = null;
        EnablePlay = false;
    }

    void Awake()
    {
        mAnimation = GetComponent<Animation>();
        _this = this;
    }

    void Update()
    {
        if (EnablePlay)
        {
            if (TargetObj != null)
            {
                // This transform's position is an offset from startPos: with startPos (2,0,0) and
                // this object at (0,0.5,0), the target goes to (2,0.5,0) before the 0.01 Y
                // adjustment.
                TargetObj.transform.position = startPos + this.transform.position;
                CCPosition.Add_Y(TargetObj.transform, 0.01f);
                TargetObj.transform.localScale = this.transform.localScale;
            }
            // When the clip ends by itself, the target is released without Stop, so its position
            // and scale stay where the last frame put them.
            if (!mAnimation.isPlaying && TargetObj != null)
            {
                TargetObj = null;
                EnablePlay = false;
            }
        }
    }
}
