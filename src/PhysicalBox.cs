/*
 * Block that falls among the cells held by ThreeMatchGemMgr. Each frame it either snaps to a
 * landing height or gains downward speed, then moves by its current speed. When a moving block
 * comes to rest, Update plays the icon's scale tween.
 */
using UnityEngine;
using System.Collections.Generic;



public class PhysicalBox : MonoBehaviour {
        float curSpeed = 0.0f;
        float fallSpeed = 5.0f;
        /// <summary>
        /// Used both as the gap at which the box lands on a cell and as the value GetSize returns.
        /// </summary>
        float size = 140;

        /// <summary>
        /// Floor height: at or below it, CheckCollision returns this value as the landing height.
        /// </summary>
        float boomLimit = -550f;

        void Update() {

        float len = CheckCollision();
        // A return of zero is read as no contact.
        if (len != 0) {
            if(curSpeed!=0)
                 gameObject.GetChildControl<TweenScale>("Spt_Icon").PlayForward();

            curSpeed = 0.0f;
            transform.localPosition = Unity.SetY(transform.localPosition, len);
        } else {
            SpeedUpdate();
        }
        // Runs after the snap as well, but speed is zero then, so a resting box stays put.
        UpdatePosition();
    }

    private float CheckCollision() {

        for (int j = 0; j < ThreeMatchGemMgr.Instance.cellArrary.Count; j++) {
            List<GameObject> list = ThreeMatchGemMgr.Instance.cellArrary[j];
            for (int i = 0; i < list.Count; ++i) {
                var cell = list[i];
                // The floor check sits inside the loops, so it is reached only when at least one
                // cell exists.
                if (transform.localPosition.y <= boomLimit) {
                    return boomLimit;
                }
                if (transform.localPosition.y > cell.transform.localPosition.y)
                {
                    if (transform.position.x == cell.transform.position.x)
                    {
                        // Landing needs an exactly equal world x and a gap of at most size. For
                        // example, with a cell at y 100 and the box at 230, the gap is 130, so the
                        // box snaps to 240.
                        if (transform.localPosition.y - cell.transform.localPosition.y <= size)
                        {
                            return cell.transform.localPosition.y + size;
                        }
                    }
                }
            }
        }
                return 0;
    }

    private void SpeedUpdate() {
        // Speed grows by 5 downward on every free frame, regardless of frame time. After three
        // free frames it is -15.
        curSpeed -= fallSpeed;
    }

    private void UpdatePosition() {
        transform.localPosition = Unity.SetY(transform.localPosition, transform.localPosition.y + curSpeed);
    }

    public float GetSpeed() {
        return curSpeed;
    }

    public float GetSize() {
        return size;
    }
}
