/*
 * Holds the serializable presentation settings: tile size in world units, zoom, pinch and drag
 * speeds, vertical offsets for health and progress bars, and the colours of bars and units.
 */
using System;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Sizes, offsets, colours and camera speeds of the level's presentation.
    /// </summary>
    [Serializable]
    public class ConfigUI
    {
        /// <summary>
        /// These are world units per tile. TileLogic places tile (x, y) at (x * tileSizeX, y *
        /// tileSizeY), and ProtectorBullet scales its speed by tileSizeX.
        /// </summary>
        public float tileSizeX = 1f;
        public float tileSizeY = 1f;

        public float zoomMinFactor = 4f;
        public float zoomMaxExtra = 3f;
        public float zoomStepFactor = 8f;
        public float pinchStepFactor = 20f;
        public float dragSpeed = 0.1f;
        public float dragSpeedZoom = 0.1f;
        public float interactiveSpeed = 1f;
        public float interactiveSpeedZoom = 1f;

        public float heavyHealthBarOffset = 1f;
        public float unitsHealthBarOffset = 0.6f;
        public float tilesHealthBarOffset = 0.8f;
        public float progressBarOffset = 1f;

        /// <summary>
        /// This colour also tints the particles that Tile.TransformTileTo spawns when a structure
        /// is built.
        /// </summary>
        public Color healthBarColorFriendly = new Color(0.3f, 0.9f, 0.3f);
        public Color healthBarColorEnemies = new Color(0.9f, 0.2f, 0.2f);
        public Color progressBarColor = new Color(0.9f, 0.8f, 0.2f);
        public Color sageColor = new Color(0.95f, 0.95f, 0.95f);
        public Color seederColor = new Color(0.9f, 0.9f, 0.6f);
        public Color darkBarracksColor = new Color(0.2f, 0.1f, 0.25f);
    }
}
