namespace Alririo
{
	/// <summary>
	/// A mutable box, shared by closures that must see each other's writes.
	/// </summary>
	public class Ref<T>
	{
		public Ref(T value)
		{
			Value = value;
		}

		public T Value { get; set; }
	}

	public static class Ref
	{
		public static Ref<T> Create<T>(T value) => new Ref<T>(value);
	}
}
