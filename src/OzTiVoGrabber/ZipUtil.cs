/*
 * Converts whole files to and from GZip format on disk. Both methods check that the source exists,
 * open their streams inside a try, and close every stream in a finally block. CompressFile reads
 * the entire source into one array and writes it through a GZipStream into the destination.
 * DecompressFile inflates the source into a MemoryStream first and only then creates the
 * destination file.
 */
namespace OzTiVoGrabber
{
    using System;
    using System.IO;
    using System.IO.Compression;

    /// <summary>
    /// Provides Compress and Decompress functions using GZip
    /// </summary>
    public static class ZipUtil
    {
        /// <summary>
        /// Compress a file using GZip compression
        /// </summary>
        /// <param name="sourceFilePath">File to compress</param>
        /// <param name="destinationFilePath">Destination file path</param>
        public static void CompressFile(string sourceFilePath, string destinationFilePath)
        {
            // A missing source throws a FileNotFoundException with no path, before the destination
            // is created or truncated.
            if (!File.Exists(sourceFilePath))
            {
                throw new FileNotFoundException();
            }

            byte[] sourceBytes = null;
            FileStream sourceFile = null;
            FileStream destinationFile = null;
            GZipStream compressionStream = null;

            try
            {
                sourceFile = new FileStream(sourceFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                // The whole source is held in memory; the array is sized from the stream's Length.
                sourceBytes = new byte[sourceFile.Length];
                int count = sourceFile.Read(sourceBytes, 0, sourceBytes.Length);
                destinationFile = new FileStream(destinationFilePath, FileMode.Create, FileAccess.Write);
                // Passing true for leaveOpen means closing this GZipStream writes the final
                // compressed block and footer without closing destinationFile, which the finally
                // block closes separately.
                compressionStream = new GZipStream(destinationFile, CompressionMode.Compress, true);
                compressionStream.Write(sourceBytes, 0, sourceBytes.Length);
            }
            catch (ApplicationException ex)
            {
                // Only an ApplicationException is wrapped here; I/O and stream exceptions
                // propagate unchanged.
                throw new ApplicationException("An error occured during compression", ex);
            }
            finally
            {
                if (sourceFile != null)
                    sourceFile.Close();

                // The compression stream must be closed before destinationFile so its last block
                // is flushed into a file that is still open.
                if (compressionStream != null)
                    compressionStream.Close();

                if (destinationFile != null)
                    destinationFile.Close();
            }
        }

        /// <summary>
        /// Decompress a file using GZip decompression
        /// </summary>
        /// <param name="sourceFilePath">File to decompress</param>
        /// <param name="destinationFilePath">Destination file path</param>
        public static void DecompressFile(string sourceFilePath, string destinationFilePath)
        {
            if (!File.Exists(sourceFilePath))
            {
                throw new FileNotFoundException();
            }

            FileStream sourceFile = null;
            FileStream destinationFile = null;
            GZipStream decompressionStream = null;

            try
            {
                sourceFile = new FileStream(sourceFilePath, FileMode.Open);
                decompressionStream = new GZipStream(sourceFile, CompressionMode.Decompress, true); 
                // Because inflation finishes in memory before the destination is opened, a corrupt
                // archive that throws while reading leaves no destination file behind.
                using (MemoryStream inflatedStream = new MemoryStream())
                {
                    byte[] buffer = new byte[4096];
                    int bytesRead;
                    // Read returns 0 once the compressed data is exhausted; each pass appends up
                    // to 4096 inflated bytes.
                    while ((bytesRead = decompressionStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        inflatedStream.Write(buffer, 0, bytesRead);
                    }

                    destinationFile = new FileStream(destinationFilePath, FileMode.Create); 
                    inflatedStream.WriteTo(destinationFile); 
                    destinationFile.Flush();
                }
            }
            catch (ApplicationException ex)
            {
                throw new ApplicationException("An error occured during decompression", ex);
            }
            finally
            {
                if (sourceFile != null)
                    sourceFile.Close();

                if (decompressionStream != null)
                    decompressionStream.Close();

                if (destinationFile != null)
                    destinationFile.Close();
            }
        }
    } 
}
