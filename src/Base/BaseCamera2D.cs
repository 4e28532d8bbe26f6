/*
 * Moves and zooms an orthographic camera. ZoomCamera and MoveCamera clamp a target and start a
 * tween that Animate advances each Update, using scaled or unscaled time. Update also tracks the
 * left button: a press that moves beyond dragThreshold pixels pans the camera, and a release
 * without such movement becomes a raycast passed to Press. The wheel zooms one step per frame.
 * Awake must find a Camera on the same object, since every zoom and move reads cam.
 */
using UnityEngine;

namespace Base
{
    /// <summary>
    /// A 2D camera that zooms and moves inside its bounds over a given time, pans on a mouse drag,
    /// zooms on the wheel, and hands a click to Press as a raycast at the pointer.
    /// </summary>
    public class BaseCamera2D : BaseMonoBehaviour
    {
        public bool useScaledTime = true;
        public float startPosX;
        public float startPosY;
        public float leftBound;
        public float rightBound;
        public float bottomBound;
        public float topBound;
        public float zoomMin;
        public float zoomMax;
        public float zoomStart;
        public float zoomStep;
        public float pinchStep;
        public bool canDrag = true;

        /// <summary>
        /// Pointer movement in pixels after which a press is a drag and not a click.
        /// </summary>
        public float dragThreshold = 10f;

        /// <summary>
        /// Set in Awake; every zoom and move reads it.
        /// </summary>
        protected Camera cam;
        /// <summary>
        /// The from, to, length and elapsed values of the current zoom and move tweens, reset by
        /// each new target.
        /// </summary>
        private float zoomFrom;
        private float zoomTo;
        private Vector3 moveFrom;
        private Vector3 moveTo;
        private float zoomTime;
        private float zoomElapsed;
        private float moveTime;
        private float moveElapsed;
        /// <summary>
        /// Press state: whether the button went down over this camera, whether it became a drag,
        /// and the pointer positions at the press and on the last frame.
        /// </summary>
        private bool pressed;
        private bool dragging;
        private Vector3 pressPosition;
        private Vector3 lastPosition;

        protected virtual void Awake()
        {
            this.cam = GetComponent<Camera>();
        }

        private void Start()
        {
            // A time of 0 snaps the camera to its start position and size at once.
            MoveCamera(new Vector3(this.startPosX, this.startPosY, 0f), 0f);
            ZoomCamera(this.zoomStart, 0f);
        }

        /// <summary>
        /// Reaches the size, kept inside zoomMin..zoomMax, in that many seconds.
        /// </summary>
        public void ZoomCamera(float size, float time)
        {
            this.zoomFrom = this.cam.orthographicSize;
            // For example, with zoomMin 3 and zoomMax 8, a request for 10 gives 8.
            this.zoomTo = Mathf.Clamp(size, this.zoomMin, this.zoomMax);
            this.zoomTime = time;
            this.zoomElapsed = 0f;
            // Animate(0) applies the new target at once when time is 0; otherwise it starts the
            // tween from its first point.
            Animate(0f);
        }

        /// <summary>
        /// Reaches the position, kept inside the bounds, in that many seconds.
        /// </summary>
        public void MoveCamera(Vector3 position, float time)
        {
            this.moveFrom = transform.position;
            // The camera's own z is kept, so a move never changes its depth.
            this.moveTo = new Vector3(Mathf.Clamp(position.x, this.leftBound, this.rightBound), Mathf.Clamp(position.y, this.bottomBound, this.topBound), transform.position.z);
            this.moveTime = time;
            this.moveElapsed = 0f;
            Animate(0f);
        }

        public void ZoomIn(int steps, float time)
        {
            ZoomCamera(this.cam.orthographicSize - steps * this.zoomStep, time);
        }

        public void ZoomOut(int steps, float time)
        {
            ZoomCamera(this.cam.orthographicSize + steps * this.zoomStep, time);
        }

        private void Animate(float dt)
        {
            this.zoomElapsed += dt;
            this.moveElapsed += dt;
            // Mathf.Lerp clamps its fraction to 1, so the value stays on the target once the time
            // has passed; zooming from 5 to 3 over 0.5 s gives 4 after 0.25 s.
            this.cam.orthographicSize = this.zoomTime > 0f ? Mathf.Lerp(this.zoomFrom, this.zoomTo, this.zoomElapsed / this.zoomTime) : this.zoomTo;
            transform.position = this.moveTime > 0f ? Vector3.Lerp(this.moveFrom, this.moveTo, this.moveElapsed / this.moveTime) : this.moveTo;
        }

        private void Update()
        {
            Animate(this.useScaledTime ? Time.deltaTime : Time.unscaledDeltaTime);

            if (Input.GetMouseButtonDown(0))
            {
                this.pressed = true;
                this.dragging = false;
                this.pressPosition = Input.mousePosition;
                this.lastPosition = Input.mousePosition;
            }
            else if (this.pressed && Input.GetMouseButton(0))
            {
                // Once over the threshold, dragging stays true until the next press; a pointer
                // that moves 6 pixels and comes back is still a click.
                this.dragging |= (Input.mousePosition - this.pressPosition).magnitude > this.dragThreshold;
                if (this.dragging && this.canDrag)
                {
                    // The camera moves by the pointer's world movement in reverse, so the ground
                    // under the pointer stays there.
                    Vector3 delta = this.cam.ScreenToWorldPoint(this.lastPosition) - this.cam.ScreenToWorldPoint(Input.mousePosition);
                    MoveCamera(transform.position + delta, 0f);
                }
                this.lastPosition = Input.mousePosition;
            }

            // A release counts only after a press seen here; with Player, a click goes down on one
            // frame and up on the next, and a drag adds a move frame between.
            if (this.pressed && Input.GetMouseButtonUp(0))
            {
                this.pressed = false;
                if (!this.dragging)
                {
                    // A raycast with zero direction returns the collider under the pointer's world
                    // point.
                    Press(Physics2D.Raycast(this.cam.ScreenToWorldPoint(Input.mousePosition), Vector2.zero));
                }
            }

            // Only the sign of the wheel is used: one zoom step per frame for any amount.
            if (Input.mouseScrollDelta.y > 0f)
            {
                ZoomIn(1, 0f);
            }
            else if (Input.mouseScrollDelta.y < 0f)
            {
                ZoomOut(1, 0f);
            }
        }

        protected virtual void Press(RaycastHit2D hit)
        {
        }
    }
}
