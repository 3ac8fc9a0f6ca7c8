/*
 * Validates a .belmeza image and returns its payload. The 512-byte header must carry a fixed
 * signature and eight byte pairs in which each second byte is the complement of the first. An
 * 8-bit sum over header bytes 4 onward and the whole payload must also match a header byte. The
 * path overload opens the file and passes it to the stream overload, which closes the reader on
 * each of its return paths.
 */
using System.IO;

namespace TTL2ETHTest
{
    class GetBELMEZAFileData
    {
        public static bool GetBELMEZATop(string filePath, out byte[] top,out byte[] data)
        {
            return GetBELMEZATop(new FileStream(filePath, FileMode.Open, FileAccess.Read), out top, out data);
        }

        public static bool GetBELMEZATop(Stream stream, out byte[] top,out byte[] data)
        {
            top = new byte[1024];
            data = null;

            BinaryReader br = new BinaryReader(stream);

            long Atklen = br.BaseStream.Length;
            // Files shorter than the 512-byte header are rejected before anything is read.
            if (Atklen < 512)
            {
                br.Close();
                return false;
            }
            int dataLen = (int)(Atklen - 512);
            
            // Reads up to 1024 bytes into top; bytes 512 and later also belong to the payload, so
            // the payload is read below from offset 512.
            br.Read(top,0,1024);
            // Shifting by 24 keeps only the low 8 bits of each side, so a pair passes when its
            // second byte is the complement of its first, for example 0x12 and 0xED.
            if ((top[0] != 'A') ||
                 (top[1] != 'T') ||
                 (top[2] != 'K') ||
                 (top[3] != '1') ||
                 (top[4] != 0x55) ||
                 (top[5] != 0xAA) ||
                 (((top[0x100])<<24) != ((~top[0x101])<<24)) ||
                 (((top[0x102])<<24) != ((~top[0x103])<<24)) ||
                 (((top[0x104])<<24) != ((~top[0x105])<<24)) ||
                 (((top[0x106])<<24) != ((~top[0x107])<<24)) ||
                 (((top[0x108])<<24) != ((~top[0x109])<<24)) ||
                 (((top[0x10a])<<24) != ((~top[0x10b])<<24)) ||
                 (((top[0x10c])<<24) != ((~top[0x10d])<<24)) ||
                 (((top[0x10e])<<24) != ((~top[0x10f])<<24))
               )
            {
                br.Close();
                return false;

            }
            // The byte sum wraps modulo 256. It covers header bytes 4 to 511 and the whole
            // payload, and it must equal top[2], which the check above has already required to be
            // 'K'.
            byte sum = 0;
            for (int i = 4; i < 512; i++)
             {
                 sum += top[i];
             }

            byte[] payload = new byte[dataLen];
            br.BaseStream.Seek(512, SeekOrigin.Begin);
            br.Read(payload, 0, dataLen);
            for (int i = 0; i < dataLen; i++)
            {
                sum += payload[i];
            }

            if (sum != top[2])
            {
                br.Close();
                return false;
            }

            data = payload;

            br.Close();
            return true;
        }
    }
}
