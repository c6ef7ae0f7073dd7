// Stand-in for Ivi.Visa (part of the NI-VISA .NET driver): raw reads and writes of a session.
namespace Ivi.Visa
{
    public interface IMessageBasedRawIO
    {
        byte[] Read();

        string ReadString();

        void Write(byte[] buffer, long index, long count);
    }
}
