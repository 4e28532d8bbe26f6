/*
 * Serializable pairing of a ring size with an amount of each resource.
 */
using System;
using UnityEngine;

namespace Game {
  [System.Serializable]
  public class ResourceRing {
    public int size;
    public MapResources resources = new MapResources();
  }
}
