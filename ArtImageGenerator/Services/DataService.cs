/*
 * Stores generated-image records in one local SQLite table and gives the services and view models
 * async create, update, delete and query calls over it. Init must run before any other member. It
 * builds the database path under the user's documents folder, creates the table through a
 * short-lived synchronous connection, then keeps one shared async connection that every later call
 * uses. Queries select rows by a "processing" status string, by id, or all rows newest first.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using ArtImageGenerator.Models;
using SQLite;

namespace ArtImageGenerator.Services
{
    public static class DataService
    {
        public const string DbName = "art_image.db";

        static string dbPath;

        private static SQLiteAsyncConnection _database;
        private static SQLiteConnection _databaseSync;
        
        /// <summary>
        /// Calling any other method before this leaves _database null. The table is created on the
        /// sync connection, which is closed once the table exists, and the async connection then
        /// opens the same file.
        /// </summary>
        public static void Init()
        {
            dbPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), DataService.DbName);
            _databaseSync = new SQLiteConnection(dbPath);
            _databaseSync.CreateTable<ImageGeneratorModel>();
            _databaseSync.Close();
            _database = new SQLiteAsyncConnection(dbPath);
        }

        public static async Task CreateImage(ImageGeneratorModel model)
        {
            await _database.InsertAsync(model);
        }
        
        public static async Task UpdateImage(ImageGeneratorModel model)
        {
            await _database.UpdateAsync(model);
        }
        
        public static async Task DeleteImage(ImageGeneratorModel model)
        {
            await _database.DeleteAsync(model);
        }

        public static async Task<List<ImageGeneratorModel>> GetProcessing()
        {
            // Matches only the exact lowercase string "processing", which GenerationImageService
            // copies from the API's status field.
            return await _database.Table<ImageGeneratorModel>().Where(item => item.Status == "processing").ToListAsync();
        }
        
        public static async Task<List<ImageGeneratorModel>> GetUpscaleProcessing()
        {
            return await _database.Table<ImageGeneratorModel>().Where(item => item.UpscaleStatus == "processing").ToListAsync();
        }

        public static async Task<ImageGeneratorModel> GetImagesById(long id)
        {
            // Returns null, rather than throwing, when no row has this id.
            return await _database.Table<ImageGeneratorModel>().FirstOrDefaultAsync(item => item.Id == id);
        }
        
        public static async Task<List<ImageGeneratorModel>> GetAllImages()
        {
            return await _database.Table<ImageGeneratorModel>().OrderByDescending(item => item.DateCreate).ToListAsync();
        }

        
    }
}
