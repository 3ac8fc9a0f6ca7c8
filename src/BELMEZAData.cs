using System.IO;

namespace TTL2ETHTest
{
    class BELMEZAData
    {
        /// <summary>
        /// The check that GetBELMEZAFileData.GetBELMEZATop makes on a file, on bytes already in
        /// memory: true only for a valid image, with top its header and data all after the first
        /// 512 bytes.
        /// </summary>
        public static bool getFromBytes(byte[] content, out byte[] top, out byte[] data)
        {
            return GetBELMEZAFileData.GetBELMEZATop(new MemoryStream(content), out top, out data);
        }
    }
}
