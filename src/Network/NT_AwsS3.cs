/*
 * Uploads a local file to an S3 bucket whose service URL and bucket name come from settings. The
 * public method blocks until the async put finishes. Any failure is logged under DataFolder and
 * then rethrown.
 */
using System;
using System.Threading.Tasks;
using Amazon.S3;
using Amazon.S3.Model;
using Rc_lsCL.Common;
using Rc_lsCL.Properties;

namespace Rc_lsCL.Network
{
    /// <summary>
    /// S3へのアップロード
    /// </summary>
    class NT_AwsS3
    {
        /// <summary>
        /// レセ電ファイルを「登録UID/ファイル名」でアップロードする（失敗は記録して例外を返す）
        /// </summary>
        public static void UploadFileAsyncMain(string sInPath, string sInFile, string regUid)
        {
            Program.Log.LG_Log("UploadFileAsyncMain()" + sInPath + sInFile + "," + regUid);
            try
            {
                // Example: path @"C:\h\Data\", file "202411S.UKE" and id "C000123" give the key
                // "C000123/202411S.UKE". sInPath must end in a separator, because plain
                // concatenation adds none.
                Task.Run(() => UploadFileAsync(sInPath + sInFile, regUid + "/" + sInFile)).Wait();
            }
            catch (Exception ex)
            {
                // ex.ToString includes the stack trace, which names
                // NT_AwsS3.UploadFileAsyncMain(); SendTests looks for that text in the log.
                Program.Log.LG_WriteLine(LogLevel.Error, LogId.DataFolder, ex.ToString());
                throw;
            }
        }

        private static async Task UploadFileAsync(string sFilePath, string sKey)
        {
            // ForcePathStyle puts the bucket name in the URL path instead of the host name, so a
            // plain host:port ServiceURL works.
            AmazonS3Config config = new AmazonS3Config { ServiceURL = Settings.Default.S3ServiceUrl, ForcePathStyle = true };
            using (AmazonS3Client client = new AmazonS3Client(config))
            {
                await client.PutObjectAsync(new PutObjectRequest
                {
                    BucketName = Settings.Default.S3BucketName,
                    Key = sKey,
                    FilePath = sFilePath
                });
            }
        }
    }
}
