/*
 * Runs a seeder's timed blast. After 1.5 s it spawns the blast effect and its sound. Over the next
 * 1.5 s of game time an expanding radius kills enemy units and heals damaged friendly tiles, and
 * then the object destroys itself.
 */
using UnityEngine;
using System.Collections;
using Base;
namespace Game {
  public class SeederBlast: BaseMonoBehaviour {
    float time = 0.0f;
    public bool kill = true;
    public bool center = true;
    void Start() {
      // The camera moves only when centering is on, the AI is disabled and the tutorial is
      // showing; it first zooms out to half the maximum if it is closer in.
      if (center && LevelLogic.instance.ai.enabled == false && SaveData.ShouldShowTutorial()) {
        if (Camera.main.orthographicSize < UILogic.instance.cameraLogic.zoomMax / 2) {
          UILogic.instance.cameraLogic.ZoomCamera(UILogic.instance.cameraLogic.zoomMax / 2, UILogic.instance.config.interactiveSpeedZoom);
        }
        UILogic.instance.cameraLogic.MoveCamera(transform.position, UILogic.instance.config.interactiveSpeed);
      }
      StartCoroutine("ShowBlast");
      LevelLogic.instance.pauseTime = 3f;
    }
    void Update() {
      // Advances only while the game is started, so a stopped game freezes the wave.
      time += LevelLogic.instance.gameStarted ? Time.deltaTime : 0f;
      if (time > 1.5f) {
        if (time <= 3f) {
          if (kill) {
            for (int i = 0; i < UnitLogic.instance.activeEnemies.Count; i++) {
              GameElement ge = UnitLogic.instance.activeEnemies[i];
              // The reach grows linearly from 0 to 70 units: at time 2.25 the fraction is 0.5, so
              // anything within 35 units is hit.
              if (ge != null && ge.alive && ge.isUnit && (Utility.Distance(transform.position, ge.transform.position) / 70f < (time - 1.5f) / 1.5f)) {
                ge.TakeDamage(100f, null);
              }
            }
            if (TileLogic.instance.tiles != null) {
              for (int i = 0; i < TileLogic.instance.tiles.Length; i++) {
                for (int j = 0; j < TileLogic.instance.tiles[i].Length; j++) {
                  Tile t = TileLogic.instance.tiles[i][j];
                  if (t.alive && (t.health < t.maxHealth) && (t.tag == "Friendly") && t.type != TileType.ALTAR && (Utility.Distance(transform.position, t.transform.position) / 70f < (time - 1.5f) / 1.5f)) {
                    // Negative damage heals. This repeats every frame while the tile stays below
                    // max health, spawning a tree birth effect each time.
                    t.TakeDamage(-100f, null);
                    ParticleLogic.instance.GetTreeBirth(t.transform, UILogic.instance.config.healthBarColorFriendly, t.order + 2);
                  }
                }
              }
            }
          }
        } else {
          Destroy(this.gameObject);
        }
      }
    }
    private IEnumerator ShowBlast() {
      yield return new WaitForSeconds(1.5f);
      ParticleLogic.instance.GetBlast(transform);
      UILogic.instance.PlaySound("blast");
    }
  }
}
