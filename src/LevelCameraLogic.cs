/*
 * Sets up the shared 2D camera for the level from the board size and tile size, and routes screen
 * presses to whatever was hit. Awake places the start point at the board center, sets pan limits
 * two and a half tiles past each edge, and sets zoom limits from a config factor up to half the
 * board height plus an extra margin.
 */
using System;
using Base;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    public class LevelCameraLogic : BaseCamera2D
    {
        protected override void Awake()
        {
            base.Awake();

            this.useScaledTime = false;

            // Example: 10 tiles of width 1 give a start x of 5 and a pan range from -2.5 to 12.5.
            this.startPosX = LevelLogic.instance.config.tilesX * UILogic.instance.config.tileSizeX / 2f;
            this.startPosY = LevelLogic.instance.config.tilesY * UILogic.instance.config.tileSizeY / 2f;
            this.leftBound = -2.5f * UILogic.instance.config.tileSizeX;
            this.rightBound = (LevelLogic.instance.config.tilesX + 2.5f) * UILogic.instance.config.tileSizeX;
            this.bottomBound = -2.5f * UILogic.instance.config.tileSizeY;
            this.topBound = (LevelLogic.instance.config.tilesY + 2.5f) * UILogic.instance.config.tileSizeY;
            this.zoomMin = UILogic.instance.config.tileSizeY * UILogic.instance.config.zoomMinFactor;
            this.zoomMax = (LevelLogic.instance.config.tilesY + UILogic.instance.config.zoomMaxExtra) / 2f * UILogic.instance.config.tileSizeY;
            // Zoom starts fully out, and both step sizes divide the zoom range by config factors.
            this.zoomStart = this.zoomMax;
            this.zoomStep = (this.zoomMax - this.zoomMin) / UILogic.instance.config.zoomStepFactor;
            this.pinchStep = (this.zoomMax - this.zoomMin) / UILogic.instance.config.pinchStepFactor;
        }

        protected override void Press(RaycastHit2D hit)
        {
            // A tile takes precedence over the back plane, and a hit with neither component is
            // ignored.
            if (hit)
            {
                Tile t = hit.transform.gameObject.GetComponent<Tile>();

                if (t != null)
                {
                    t.Press();
                }
                else
                {
                    BackPlane bp = hit.transform.gameObject.GetComponent<BackPlane>();

                    if (bp != null)
                    {
                        bp.Press();
                    }
                }
            }
        }
    }
}
