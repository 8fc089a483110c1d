/*
 * Base for inventory items: an id, a stackable flag that subclasses may override, and a numeric
 * amount observable through UniRx.
 */
using UniRx;

namespace Model.Item
{
	public abstract class Item : IItem
	{
		private string id;
		private readonly DoubleReactiveProperty reactiveValue = new DoubleReactiveProperty();
		private double _value;

		public string Id { get => id; set => id = value; }
		public virtual bool Stackable => false;
        public DoubleReactiveProperty ReactiveValue => reactiveValue;

        public double Value
        {
            get => _value;
            // Only this setter updates both the field and the reactive property, so writes made
            // through Value keep the two equal.
            set
            {
                _value = value;
                reactiveValue.Value = value;
            }
        }

        public override string ToString()
        {
            return ReactiveValue.Value.ToString();
        }
    }
}
