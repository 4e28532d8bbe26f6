/*
 * Refreshes the three resource readouts. Each label shows the available amount from ResourceLogic,
 * rounded down. Each fill shows the elapsed time passed in by the caller as a fraction of that
 * resource's cycle length from the level config.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    /// <summary>
    /// The available resources, each with its progress to the next cycle.
    /// </summary>
    public class ResourcePanel : UIPanel
    {
        public Text seedsLabel;
        public Text waterLabel;
        public Text nutrientsLabel;
        public Image seedsFill;
        public Image waterFill;
        public Image nutrientsFill;

        public void UpdateAvailableResourceLabels(float seedsTime, float waterTime, float nutrientsTime)
        {
            MapResources available = ResourceLogic.instance.availableResources;
            ConfigLevel config = LevelLogic.instance.config;
            // FloorToInt shows 19.9 seeds as 19, so a label does not go up until a whole unit is
            // there.
            this.seedsLabel.text = Mathf.FloorToInt(available.seeds).ToString();
            this.waterLabel.text = Mathf.FloorToInt(available.water).ToString();
            this.nutrientsLabel.text = Mathf.FloorToInt(available.nutrients).ToString();
            // A seedsTime of 3 on a 4 second cycle gives 0.75; Unity clamps fillAmount to the
            // range 0 to 1.
            this.seedsFill.fillAmount = seedsTime / config.seeder_cycle;
            this.waterFill.fillAmount = waterTime / config.waterExtractor_cycle;
            this.nutrientsFill.fillAmount = nutrientsTime / config.nutrientsExtractor_cycle;
        }
    }
}
