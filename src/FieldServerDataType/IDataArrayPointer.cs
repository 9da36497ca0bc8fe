/*
 * A cursor over data array offsets: Increment advances it and Offset reads the current position.
 */
namespace FieldServerDataType
{
    public interface IDataArrayPointer
    {
        void Increment();

        int Offset();
    }
}
