 /*
  * Uploads a PNG stream to an S3-compatible bucket through the Minio client. It returns a public
  * link to the stored object, or null if the upload throws. The client is built once in the static
  * constructor from the endpoint, credentials and TLS flag derived from the optional storage URL,
  * and every upload reuses it. The object key is the caller's file name, so uploading the same
  * name again targets the same key.
  */
 using System;
 using System.IO;
 using System.Threading.Tasks;
 using Minio;
 using Minio.DataModel.Args;
 using Minio.Exceptions;

 namespace ArtImageGenerator.Services
{
    public static class UploadImageService
    {
        // ART_IMAGE_STORAGE (a URL) points the app at another host of the bucket and its links.
        private static readonly string storage = Environment.GetEnvironmentVariable("ART_IMAGE_STORAGE");
        private static readonly string endpoint = storage == null ? "s3.yandexcloud.net" : new Uri(storage).Authority;
        private const string accessKey = "YOUR_ACCESS_KEY";
        private const string secretKey = "YOUR_SECRET_KEY";
        /// <summary>
        /// TLS is on by default and, with a custom URL, only when that URL begins with "https:".
        /// </summary>
        private static readonly bool secure = storage == null || storage.StartsWith("https:");
        private const string bucketName = "ai-art-bucket";
        private const string location = "ru-central1";
        private const string contentType = "image/png";

        private static IMinioClient _minio; 
        
        static UploadImageService()
        {
            _minio =  new MinioClient().WithEndpoint(endpoint).WithCredentials(accessKey, secretKey).WithSSL(secure).Build();
        }

        public static async Task<string> UploadImage(Stream file, string fileName)
        {
            try
            {
                // Rewinds so a stream that was already read is sent from its start. The stream
                // must be seekable, because its Length is also read for the object size.
                file.Seek(0, SeekOrigin.Begin);
                var args = new PutObjectArgs()
                    .WithBucket(bucketName)
                    .WithStreamData(file)
                    .WithObjectSize(file.Length)
                    .WithObject(fileName)
                    .WithContentType(contentType);
                    
                // ConfigureAwait(false) lets the rest of the method continue off the caller's
                // synchronization context.
                await _minio.PutObjectAsync(args).ConfigureAwait(false);
                Console.WriteLine("Successfully uploaded " + fileName);

            }
            catch (MinioException e)
            {
                Console.WriteLine("File Upload Error: {0}", e.Message);
                return null;
            }
            catch (Exception e)
            {
                Console.WriteLine("File Upload Error: {0}", e.Message);
                return null;
            }

            // The link is returned only when the upload succeeded; a failed upload gives null.
            return $"{storage ?? "https://storage.yandexcloud.net"}/ai-art-bucket/{fileName}";
        }
    }
}
