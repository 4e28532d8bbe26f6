using UnityEngine.UI;

namespace Game
{
    /// <summary>
    /// The build menu of a tile: one button a structure. Extractors and seeders go only on their
    /// available tiles, the rest on NONE or ROOTS tiles, always next to a Friendly tile.
    /// </summary>
    public class BuildMenu : UIPanel
    {
        public Button rootsButton;
        public Button waterExtractorButton;
        public Button nutrientExtractorButton;
        public Button seederButton;
        public Button protectorButton;
        public Button barracksButton;

        [UnityEngine.HideInInspector]
        public Tile tile;

        private void Awake()
        {
            Listen(this.rootsButton, TileType.ROOTS);
            Listen(this.waterExtractorButton, TileType.WATER_EXTRACTOR);
            Listen(this.nutrientExtractorButton, TileType.NUTRIENT_EXTRACTOR);
            Listen(this.seederButton, TileType.SEEDER);
            Listen(this.protectorButton, TileType.PROTECTOR);
            Listen(this.barracksButton, TileType.BARRACKS);
        }

        private void Listen(Button button, TileType type)
        {
            button.onClick.AddListener(() => Build(type));
        }

        public void Show(Tile tile)
        {
            this.tile = tile;
            transform.position = tile.transform.position;
            Show(true);
        }

        public void Hide()
        {
            Show(false);
        }

        /// <summary>
        /// A refused placement changes nothing; the menu closes either way.
        /// </summary>
        public void Build(TileType type)
        {
            if (CanBuild(type) && ResourceLogic.instance.BuyTile(type))
            {
                this.tile.TransformTileTo(type, false);
                UILogic.instance.PlaySound("build");
            }
            Hide();
        }

        private bool CanBuild(TileType type)
        {
            TileType needed = type == TileType.WATER_EXTRACTOR ? TileType.WATER_AVAILABLE : type == TileType.NUTRIENT_EXTRACTOR ? TileType.NUTRIENT_AVAILABLE : type == TileType.SEEDER ? TileType.SEEDER_AVAILABLE : TileType.NONE;
            bool place = needed != TileType.NONE ? this.tile.type == needed : (this.tile.type == TileType.NONE || this.tile.type == TileType.ROOTS) && this.tile.type != type;
            return place && this.tile.IsConnected(true);
        }
    }
}
