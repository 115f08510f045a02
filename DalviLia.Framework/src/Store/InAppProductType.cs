/*
 * In-app product kinds: Consumable or Durable.
 */
namespace DalviLia.Framework.Store {
    public enum InAppProductType {
        Consumable, Durable
    }
}
