/*
 * Spawns one random trap at this spot. The trap is chosen from the spot's own traps list; the
 * biome overload falls back to the biome's list when that list is empty. The spawned trap keeps
 * its prefab's rotation, and its Trap component, on the root or a child, receives the chosen
 * TrapSC.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlaceForTrap : MonoBehaviour
{
    public List<TrapSC> traps;
    GameObject trap;

    public void InitTrap()
    {
        TrapSC _trap = null;
        if (traps.Count > 0)
        {
            _trap = traps[Random.Range(0, traps.Count)];
        }

        if (_trap != null)
        {
            trap = Instantiate(_trap.prefab, new Vector3(0, 0, 0), _trap.prefab.transform.rotation, transform);
            // Without a biome the trap sits 7.5 units above the spot; the biome overload instead
            // uses the prefab's own position as the local offset.
            trap.transform.localPosition = new Vector3(0, 7.5f, 0);
            if (trap.GetComponent<Trap>())
            {
                trap.GetComponent<Trap>().trap = _trap;
            }
            else if (trap.GetComponentInChildren<Trap>())
            {
                trap.GetComponentInChildren<Trap>().trap = _trap;
            }
            
        }
    }

    public void InitTrap(Biome biome)
    {
        TrapSC _trap = null;
        if (traps.Count > 0)
        {
            _trap = traps[Random.Range(0, traps.Count)];
        }
        else if (biome.traps.Count > 0)
        {
            _trap = biome.traps[Random.Range(0, biome.traps.Count)];
        }

        if (_trap != null)
        {
            trap = Instantiate(_trap.prefab, new Vector3(0, 0, 0), _trap.prefab.transform.rotation, transform);
            trap.transform.localPosition = _trap.prefab.transform.position;
            if (trap.GetComponent<Trap>())
            {
                trap.GetComponent<Trap>().trap = _trap;
            }
            else if (trap.GetComponentInChildren<Trap>())
            {
                trap.GetComponentInChildren<Trap>().trap = _trap;
            }
        }
    }
}
