/*
 * Lists kinds of construction data; None is last, so its value is five.
 */
namespace Game.Common
{
  public enum ConstructionDataType
  {
    BuildingConstruct,
    UnitProduce,
    BuildingUpgrade,
    HQCapture,
    ObjectInteract,
    None
  }
}
