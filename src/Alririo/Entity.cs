using System;

namespace Alririo
{
	public interface IEntity
	{
		Guid EntityId { get; }
	}

	/// <summary>
	/// An object identified by a Guid, new unless one is given.
	/// </summary>
	public abstract class Entity : IEntity
	{
		protected Entity()
			: this(Guid.NewGuid())
		{
		}

		protected Entity(Guid entityId)
		{
			EntityId = entityId;
		}

		public Guid EntityId { get; }

		public override string ToString() => $"{GetType().Name}[{EntityId:N}]";
	}
}
