/*
 * Holds material arrays set in the inspector for each MeshC category, as an intact set and a
 * W-prefixed wreckage set, plus faction icon arrays. GetInstance finds a scene object once and
 * caches it. GetMaterials and GetWreckageMaterials map a MeshC value to its array through a chain
 * of equality tests. The icon methods locate an icon by its position in PlayerFactionIcons.
 */
using System;
using UnityEngine;

[Serializable]
public class ShipMaterials : MonoBehaviour
{
  [NonSerialized]
  private static ShipMaterials instance;
  public Texture[] PlayerFactionIcons;
  public Material[] Pirates;
  public Material[] TAStation;
  public Material[] TerranAlliance;
  public Material[] TradeStation;
  public Material[] CeresShips;
  public Material[] WarpGate;
  public Material[] Weapons;
  public Material[] Cargo;
  public Material[] Drone;
  public Material[] Habitat;
  public Material[] Hydra;
  public Material[] Martian;
  public Material[] MilitaryStation;
  public Material[] Mining;
  public Material[] Misc;
  public Material[] Monster;
  public Texture[] WPlayerFactionIcons;
  public Material[] WPirates;
  public Material[] WTAStation;
  public Material[] WTerranAlliance;
  public Material[] WTradeStation;
  public Material[] WCeresShips;
  public Material[] WWarpGate;
  public Material[] WWeapons;
  public Material[] WCargo;
  public Material[] WDrone;
  public Material[] WHabitat;
  public Material[] WHydra;
  public Material[] WMartian;
  public Material[] WMilitaryStation;
  public Material[] WMining;
  public Material[] WMisc;
  public Material[] WMonster;

  public static ShipMaterials GetInstance()
  {
    // If no ShipMaterials exists in the scene, the cache stays null and the search repeats on the
    // next call.
    if (instance == null)
      instance = (ShipMaterials) UnityEngine.Object.FindObjectOfType(typeof (ShipMaterials));
    return instance;
  }

  public virtual Texture CycleFactionIcons(Texture CurrentIcon)
  {
    // Counts up to the first position of CurrentIcon, or reaches Length if the icon is absent.
    int currentIndex = 0;
    foreach (Texture playerFactionIcon in this.PlayerFactionIcons)
    {
      if (playerFactionIcon == CurrentIcon)
        break;
      ++currentIndex;
    }
    // Wraps around: with three icons, position 2 gives 3, which resets to 0, and an absent icon
    // also gives 0.
    int index = currentIndex + 1;
    if (index >= this.PlayerFactionIcons.Length)
      index = 0;
    return this.PlayerFactionIcons[index];
  }

  /// <summary>
  /// Returns the icon's first position in PlayerFactionIcons, or Length if it isn't there.
  /// </summary>
  public virtual int GetFactionNumber(Texture CurrentIcon)
  {
    int factionNumber = 0;
    foreach (Texture playerFactionIcon in this.PlayerFactionIcons)
    {
      if (playerFactionIcon == CurrentIcon)
        break;
      ++factionNumber;
    }
    return factionNumber;
  }

  /// <summary>
  /// Uses the same mapping as GetMaterials but returns the wreckage arrays, and any value outside
  /// the sixteen tested gives null.
  /// </summary>
  public virtual Material[] GetWreckageMaterials(MeshC val)
  {
    return val != MeshC.Pirates ? (val != MeshC.TAStation ? (val != MeshC.TerranAlliance ? (val != MeshC.TradeStation ? (val != MeshC.CeresShips ? (val != MeshC.WarpGate ? (val != MeshC.Weapons ? (val != MeshC.Cargo ? (val != MeshC.Drone ? (val != MeshC.Habitat ? (val != MeshC.Hydra ? (val != MeshC.Martian ? (val != MeshC.Mining ? (val != MeshC.Misc ? (val != MeshC.Monster ? (val != MeshC.MilitaryStation ? null : this.WMilitaryStation) : this.WMonster) : this.WMisc) : this.WMining) : this.WMartian) : this.WHydra) : this.WHabitat) : this.WDrone) : this.WCargo) : this.WWeapons) : this.WWarpGate) : this.WCeresShips) : this.WTradeStation) : this.WTerranAlliance) : this.WTAStation) : this.WPirates;
  }

  /// <summary>
  /// Tests values in order from Pirates to MilitaryStation and returns the first match, so Hydra
  /// gives the Hydra array and an untested value gives null.
  /// </summary>
  public virtual Material[] GetMaterials(MeshC val)
  {
    return val != MeshC.Pirates ? (val != MeshC.TAStation ? (val != MeshC.TerranAlliance ? (val != MeshC.TradeStation ? (val != MeshC.CeresShips ? (val != MeshC.WarpGate ? (val != MeshC.Weapons ? (val != MeshC.Cargo ? (val != MeshC.Drone ? (val != MeshC.Habitat ? (val != MeshC.Hydra ? (val != MeshC.Martian ? (val != MeshC.Mining ? (val != MeshC.Misc ? (val != MeshC.Monster ? (val != MeshC.MilitaryStation ? null : this.MilitaryStation) : this.Monster) : this.Misc) : this.Mining) : this.Martian) : this.Hydra) : this.Habitat) : this.Drone) : this.Cargo) : this.Weapons) : this.WarpGate) : this.CeresShips) : this.TradeStation) : this.TerranAlliance) : this.TAStation) : this.Pirates;
  }

  public virtual void Main()
  {
  }
}
