namespace HealthBooking.DAL.Base
{
    /// <summary>
    /// Marks a type that is stored as a table by DatabaseEntity.
    /// </summary>
    public interface IEntity
    {
    }
}
