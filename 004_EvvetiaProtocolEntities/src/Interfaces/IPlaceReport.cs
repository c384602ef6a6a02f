/*
 * Place string contract, which ActReport implements for every act subtype.
 */
namespace Evvetia.ProtocolEntities.Interfaces
{
    public interface IPlaceReport
    {
        string Place { get; set; }
    }
}
