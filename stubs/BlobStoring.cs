// Stand-in for Volo.Abp.BlobStoring (not served): a folder per container class under BlobStoring:BasePath.
using Microsoft.Extensions.Configuration;

namespace Volo.Abp.BlobStoring
{
    public interface IBlobContainer<TContainer>
    {
        Task SaveAsync(string name, byte[] bytes);
        Task<byte[]> GetAllBytesOrNullAsync(string name);
        Task DeleteAsync(string name);
    }

    public class FileSystemBlobContainer<TContainer> : IBlobContainer<TContainer>
    {
        private readonly string _folder;

        public FileSystemBlobContainer(IConfiguration configuration)
        {
            _folder = Path.Combine(configuration["BlobStoring:BasePath"], typeof(TContainer).Name);
        }

        public Task SaveAsync(string name, byte[] bytes)
        {
            Directory.CreateDirectory(_folder);
            // This stub overwrites an existing blob of the same name, while ABP throws unless
            // overriding is requested.
            return File.WriteAllBytesAsync(Path.Combine(_folder, name), bytes);
        }

        public async Task<byte[]> GetAllBytesOrNullAsync(string name)
        {
            var path = Path.Combine(_folder, name);
            return File.Exists(path) ? await File.ReadAllBytesAsync(path) : null;
        }

        public Task DeleteAsync(string name)
        {
            File.Delete(Path.Combine(_folder, name));
            return Task.CompletedTask;
        }
    }
}
