/*
 * Contract for an item with an id, a numeric value that is also exposed as a reactive property,
 * and a stackable flag.
 */
using UniRx;

namespace Model.Item
{
    public interface IItem
    {
        DoubleReactiveProperty ReactiveValue{ get; }
        string Id{ get; set; }
        double Value{ get; set; }
        bool Stackable { get; }
    }
}
