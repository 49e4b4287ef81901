/*
 * Contract for saving image bytes under a file name, with blocking and asynchronous variants.
 */
using System.Threading.Tasks;

namespace ArtImageGenerator.Services
{
    public interface IMediaService
    {
        void SaveImageFromByte(byte[] imageByte, string filename);
        Task SaveImageFromByteAsync(byte[] imageByte, string filename);
    }
}
