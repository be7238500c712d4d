/*
 * Adds, edits, deletes and lists boxes, and lists box types, each call through its own context
 * from the factory. Add and edit share CopyTo, which copies the page's fields onto a new or loaded
 * entity. CopyTo hands any new image bytes to the upload service before the save, so the stored
 * row keeps only the file name.
 */
using Microsoft.EntityFrameworkCore;
using YGOVN2.Shared;

namespace InterfaceService.Services
{
    public class BoxService : IBoxService
    {
        private readonly IDbContextFactory<BoxContext> _contextFactory;
        private readonly IUploadService _uploadService;

        public BoxService(IDbContextFactory<BoxContext> contextFactory, IUploadService uploadService)
        {
            _contextFactory = contextFactory;
            _uploadService = uploadService;
        }

        public async Task AddBox(ManageBoxModel model)
        {
            using var db = await _contextFactory.CreateDbContextAsync();
            var box = new Box();
            // Id is not copied, so the database assigns the new box's id.
            await CopyTo(model.Box, box);
            db.Boxes.Add(box);
            await db.SaveChangesAsync();
        }

        public async Task EditBox(ManageBoxModel model)
        {
            using var db = await _contextFactory.CreateDbContextAsync();
            // SingleAsync throws when no stored box has the model's id, so editing a box that is
            // gone fails before any upload.
            var box = await db.Boxes.SingleAsync(b => b.Id == model.Box.Id);
            await CopyTo(model.Box, box);
            await db.SaveChangesAsync();
        }

        public async Task DeleteBox(Box box)
        {
            using var db = await _contextFactory.CreateDbContextAsync();
            // The delete runs in the database without loading the box. An id that matches nothing
            // deletes nothing and raises no error.
            await db.Boxes.Where(b => b.Id == box.Id).ExecuteDeleteAsync();
        }

        public async Task<List<Box>> GetAllBoxIncludeGameplayAndBoxType()
        {
            using var db = await _contextFactory.CreateDbContextAsync();
            // Both navigations are loaded so the grid can show type and game names. The context is
            // disposed on return, so the entities come back detached.
            return await db.Boxes.Include(b => b.GameplayType).Include(b => b.BoxType).ToListAsync();
        }

        public async Task<List<BoxType>> GetAllBoxType()
        {
            using var db = await _contextFactory.CreateDbContextAsync();
            return await db.BoxTypes.ToListAsync();
        }

        /// <summary>
        /// Copies what the page edits onto the stored box; a new upload is stored and replaces the
        /// image, otherwise the stored image stays.
        /// </summary>
        private async Task CopyTo(Box source, Box box)
        {
            box.Name = source.Name;
            box.Description = source.Description;
            box.GameplayTypeId = source.GameplayTypeId;
            box.BoxTypeId = source.BoxTypeId;
            box.CardStringOnly = source.CardStringOnly;
            // With no new bytes, an edited box keeps its stored file name and a new box is saved
            // without one.
            if (source.ImageData != null)
            {
                // The file is written before SaveChangesAsync runs.
                box.Image = await _uploadService.UploadImage(source.ImageData, source.ContentType);
            }
        }
    }
}
