using UniRx;

namespace Model.Item
{
	public abstract class Item : IItem
	{
		private string id;
		/// <summary>
		/// Never assigned in the code here, so ReactiveValue can be null.
		/// </summary>
		private readonly DoubleReactiveProperty reactiveValue;
		private double _value;

		public string Id { get => id; set => id = value; }
		public virtual bool Stackable => false;
        public DoubleReactiveProperty ReactiveValue => reactiveValue;

        public double Value
        {
            get => _value;
            set => _value = value;
        }

        public override string ToString()
        {
            // Prints the reactive value, not Value, and the two are never kept in sync here.
            return ReactiveValue.Value.ToString();
        }
    }
}
