/*
 * A contract for turning a JSON string into a value of T.
 */
namespace IxvaTra
{
    public interface IJsonDeserializer<T>
    {
        T Deserialize(string str);
    }
}
