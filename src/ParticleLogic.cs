/*
 * Pools and places the scene's particle effects through one static instance set in Awake. Each Get
 * method takes a disabled instance from its own list or instantiates the prefab under this
 * transform. It then applies color and sorting order, calls the controller's Init and positions
 * the effect at the given transform, with a per-effect offset. PoolParticleController disables a
 * finished effect and routes it back to a list by its object name, so the name set at creation
 * ties an instance to its pool. Smoke trails and win lights are created fresh on each call and
 * never pooled.
 */
using System.Collections.Generic;
using UnityEngine;
using Base;

namespace Game {
  public class ParticleLogic: BaseMonoBehaviour {
    /// <summary>
    /// Assigned in Awake; callers reach the pools through it.
    /// </summary>
    public static ParticleLogic instance = null;
    public GameObject blast;
    public GameObject treeBirth;
    public GameObject treeDeath;
    public GameObject darkTreeBirth;
    public GameObject darkTreeDeath;
    public GameObject win;
    public GameObject lose;
    public GameObject stars;
    public GameObject dust;
    public GameObject smoke;
    public GameObject winLight;
    /// <summary>
    /// Free lists of disabled effects, one per pooled prefab; only PoolParticleController adds to
    /// them.
    /// </summary>
    private List<ParticleController> blastList = new List<ParticleController>();
    private List<ParticleController> treeBirthList = new List<ParticleController>();
    private List<ParticleController> treeDeathList = new List<ParticleController>();
    private List<ParticleController> darkTreeBirthList = new List<ParticleController>();
    private List<ParticleController> darkTreeDeathList = new List<ParticleController>();
    private List<ParticleController> dustList = new List<ParticleController>();

    private void Awake() {
      instance = this;
    }

    public void Init() {
      // Destroys every child, pooled and active alike, so the lists are cleared afterwards and
      // hold nothing being destroyed.
      for (int i = transform.childCount, j = 0; j < i; j++) Destroy(transform.GetChild(j).gameObject);
      // Stars stay hidden until InitStars.
      stars.SetActive(false);
      blastList.Clear();
      treeBirthList.Clear();
      treeDeathList.Clear();
      darkTreeBirthList.Clear();
      darkTreeDeathList.Clear();
      dustList.Clear();
    }

    public void InitStars() {
      // Places the star field at the camera position as it is when this is called.
      stars.transform.position = Camera.main.transform.position;
      stars.SetActive(true);
    }

    public ParticleController GetBlast(Transform trans) {
      ParticleController pc;
      if (blastList.Count > 0) {
        pc = blastList[0];
        // Reuses the entry at the front of the list.
        blastList.Remove(blastList[0]);
        pc.gameObject.SetActive(true);
      } else {
        pc = Instantiate(blast).GetComponent<ParticleController>();
        // PoolParticleController uses this name to return the instance to blastList; under any
        // other name it would be destroyed instead.
        pc.name = "Blast";
        pc.transform.SetParent(transform);
      }
      // Runs for reused and new instances alike, before positioning.
      pc.Init();
      pc.transform.position = trans.position;
      return pc;
    }

    public ParticleController GetTreeBirth(Transform trans, Color color, int treeOrder) {
      ParticleController pc;
      if (treeBirthList.Count > 0) {
        pc = treeBirthList[0];
        treeBirthList.Remove(treeBirthList[0]);
        pc.gameObject.SetActive(true);
      } else {
        pc = Instantiate(treeBirth).GetComponent<ParticleController>();
        pc.name = "TreeBirth";
        pc.transform.SetParent(transform);
      }
      // Color and order are set on every call because a reused instance still carries the values
      // from its last use.
      pc.SetColor(color);
      pc.SetOrderInLayer(treeOrder);
      pc.Init();
      // Offset half a unit to the right, so a tree at (3, 2, 0) gets the effect at (3.5, 2, 0).
      pc.transform.position = new Vector3(trans.position.x + 0.5f, trans.position.y, trans.position.z);
      return pc;
    }

    public ParticleController GetTreeDeath(Transform trans, Color color, int treeOrder) {
      ParticleController pc;
      if (treeDeathList.Count > 0) {
        pc = treeDeathList[0];
        treeDeathList.Remove(treeDeathList[0]);
        pc.gameObject.SetActive(true);
      } else {
        pc = Instantiate(treeDeath).GetComponent<ParticleController>();
        pc.name = "TreeDeath";
        pc.transform.SetParent(transform);
      }
      pc.SetColor(color);
      pc.SetOrderInLayer(treeOrder);
      pc.Init();
      // Raised one unit above the target.
      pc.transform.position = new Vector3(trans.position.x, trans.position.y + 1f, trans.position.z);
      return pc;
    }

    public ParticleController GetDarkTreeBirth(Transform trans, int unitOrder) {
      ParticleController pc;
      if (darkTreeBirthList.Count > 0) {
        pc = darkTreeBirthList[0];
        darkTreeBirthList.Remove(darkTreeBirthList[0]);
        pc.gameObject.SetActive(true);
      } else {
        pc = Instantiate(darkTreeBirth).GetComponent<ParticleController>();
        pc.name = "DarkTreeBirth";
        pc.transform.SetParent(transform);
      }
      // This effect takes a sorting order but no color.
      pc.SetOrderInLayer(unitOrder);
      pc.Init();
      pc.transform.position = trans.position;
      return pc;
    }

    public ParticleController GetDarkTreeDeath(Transform trans, int unitOrder) {
      ParticleController pc;
      if (darkTreeDeathList.Count > 0) {
        pc = darkTreeDeathList[0];
        darkTreeDeathList.Remove(darkTreeDeathList[0]);
        pc.gameObject.SetActive(true);
      } else {
        pc = Instantiate(darkTreeDeath).GetComponent<ParticleController>();
        pc.name = "DarkTreeDeath";
        pc.transform.SetParent(transform);
      }
      pc.SetOrderInLayer(unitOrder);
      pc.Init();
      // Raised 0.7 units above the target.
      pc.transform.position = new Vector3(trans.position.x, trans.position.y + 0.7f, trans.position.z);
      return pc;
    }

    public ParticleController GetDust(Transform trans, Color color, int unitOrder) {
      ParticleController pc;
      if (dustList.Count > 0) {
        pc = dustList[0];
        dustList.Remove(dustList[0]);
        pc.gameObject.SetActive(true);
      } else {
        pc = Instantiate(dust).GetComponent<ParticleController>();
        pc.name = "Dust";
        pc.transform.SetParent(transform);
      }
      pc.SetColor(color);
      pc.SetOrderInLayer(unitOrder);
      pc.Init();
      pc.transform.position = trans.position;
      return pc;
    }

    /// <summary>
    /// Disables the effect and files it by name; any name outside the six pooled ones is destroyed
    /// instead. Nothing checks for duplicates, so pooling one instance twice lists it twice.
    /// </summary>
    public void PoolParticleController(ParticleController ps) {
      ps.gameObject.SetActive(false);
      switch (ps.name) {
        case "Blast":
          blastList.Add(ps);
          break;
        case "TreeBirth":
          treeBirthList.Add(ps);
          break;
        case "TreeDeath":
          treeDeathList.Add(ps);
          break;
        case "DarkTreeBirth":
          darkTreeBirthList.Add(ps);
          break;
        case "DarkTreeDeath":
          darkTreeDeathList.Add(ps);
          break;
        case "Dust":
          dustList.Add(ps);
          break;
        default:
          Destroy(ps.gameObject);
          break;
      }
    }

    /// <summary>
    /// Parented here so Init destroys it along with the pooled effects.
    /// </summary>
    public GameObject GetDarkTrail(Transform trans) {
      GameObject ps = Instantiate(smoke);
      ps.transform.SetParent(transform);
      ps.transform.position = new Vector3(trans.position.x, trans.position.y, trans.position.z);
      return ps;
    }

    public GameObject GetWinLight(Transform trans, int order) {
      GameObject ps = Instantiate(winLight);
      ps.transform.SetParent(transform);
      ps.transform.position = new Vector3(trans.position.x, trans.position.y, trans.position.z);
      // The sorting order goes to a ParticleSystemRenderer on the prefab's root object.
      ps.GetComponent<ParticleSystemRenderer>().sortingOrder = order;
      return ps;
    }
  }
}
