// Zenject factories (PlaceholderFactory, IFactory): small working replacement; the container builds the contract type, handing on the Create arguments.
using System;

namespace Zenject
{
	public interface IFactory
	{
	}

	public interface IFactory<TValue> : IFactory
	{
		TValue Create();
	}

	public interface IFactory<TParam1, TValue> : IFactory
	{
		TValue Create(TParam1 param);
	}

	public interface IFactory<TParam1, TParam2, TValue> : IFactory
	{
		TValue Create(TParam1 param1, TParam2 param2);
	}

	public abstract class PlaceholderFactoryBase
	{
		internal Func<object[], object> Creator;

		protected object CreateInternal(params object[] args)
		{
			if (Creator == null)
				throw new ZenjectException($"{GetType().Name} is not bound with BindFactory.");
			return Creator(args);
		}
	}

	public class PlaceholderFactory<TValue> : PlaceholderFactoryBase, IFactory<TValue>
	{
		public virtual TValue Create() => (TValue)CreateInternal();
	}

	public class PlaceholderFactory<TParam1, TValue> : PlaceholderFactoryBase, IFactory<TParam1, TValue>
	{
		public virtual TValue Create(TParam1 param) => (TValue)CreateInternal(param);
	}

	public class PlaceholderFactory<TParam1, TParam2, TValue> : PlaceholderFactoryBase, IFactory<TParam1, TParam2, TValue>
	{
		public virtual TValue Create(TParam1 param1, TParam2 param2) => (TValue)CreateInternal(param1, param2);
	}
}
