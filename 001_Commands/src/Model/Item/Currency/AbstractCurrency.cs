using Model.Item;

namespace Model.Item.Currency
{
	public abstract class AbstractCurrency : Item
	{
		protected AbstractCurrency()
		{
		}

		/// <summary>
		/// Currency is counted: adding more raises the amount owned.
		/// </summary>
		public override bool Stackable => true;
	}
	public class CoinsCurrency : AbstractCurrency
	{
		public CoinsCurrency()
		{
		}

        public override string ToString()
        {
            return ReactiveValue.Value.ToString();
        }
    }
	public class CrystalsCurrency : AbstractCurrency
	{
		public CrystalsCurrency()
		{
		}
	}
}
