/*
 * Handles file uploads and downloads using two blob containers and a virtual file provider.
 * Uploads take the first form file, reject anything over 100 MB, and store its bytes in the local
 * or temp container under the FileToken of a new FileInfoModel, which is returned to the caller.
 * Downloads take that model back, fetch the bytes by its token, and send them with the type and
 * name the caller supplies. Temp downloads delete the blob once it has been read. Resource files
 * come from the virtual file system under /ResourceFiles instead of a container.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Zalvotia.Ics.StaffManagement.FileManage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.FileProviders;
using Volo.Abp;
using Volo.Abp.Auditing;
using Volo.Abp.BlobStoring;
using Volo.Abp.VirtualFileSystem;

namespace Zalvotia.Ics.EquipmentManagement.BaseInfo
{
    [Route("/api/ics/equipment-management/file-manage")]
    public class FileManageController : EquipmentManagementController
    {
        /// <summary>
        /// Long-lived store for uploads, read by both local download actions.
        /// </summary>
        private readonly IBlobContainer<LocalFileSystemBlobContainer> _localBlobContainer;
        /// <summary>
        /// Short-lived store; each entry is removed by its first successful download.
        /// </summary>
        private readonly IBlobContainer<TempFileSystemBlobContainer> _tempBlobContainer;
        private readonly IVirtualFileProvider _virtualFileProvider;

        public FileManageController(IBlobContainer<LocalFileSystemBlobContainer> localBlobContainer,
            IBlobContainer<TempFileSystemBlobContainer> tempBlobContainer,
            IVirtualFileProvider virtualFileProvider)
        {
            _localBlobContainer = localBlobContainer;
            _tempBlobContainer = tempBlobContainer;
            _virtualFileProvider = virtualFileProvider;
        }
        [DisableAuditing]
        [HttpGet]
        [Authorize]
        [Route("download-resource-file")]
        public async Task<ActionResult> DownloadResourceFile(String fileName)
        {
           // The name is checked before any lookup, so a rejected name and a missing file give the
           // same NotFound reply.
           if (!IsResourceFileName(fileName))
           {
               return NotFound("未找到要下载的文件！");
           }

           var fileInfo =  _virtualFileProvider.GetFileInfo("/ResourceFiles/"+fileName);
           if (!fileInfo.Exists)
           {
               return NotFound("未找到要下载的文件！");
           }
           
           var provider = new FileExtensionContentTypeProvider();
           // The content type is guessed from the file extension, and an extension the provider
           // does not know is sent as a generic binary stream.
           if (!provider.TryGetContentType(fileInfo.PhysicalPath, out var contentType))
           {
               contentType = "application/octet-stream";
           }

           using (var stream = fileInfo.CreateReadStream())
           {
               var bytes = await stream.GetAllBytesAsync();
               if (bytes == null)
               {
                   return NotFound("未找到要下载的文件！");
               }
               return File(bytes, contentType, fileInfo.Name);
           }
        }

        /// <summary>
        /// Returns false for a null or empty name and for any name with a segment that trims to
        /// '..', splitting on both slash kinds. For example, docs/manual.pdf passes, while
        /// docs/../x and docs\ .. \x are rejected. Other segments, such as a single dot, are not
        /// checked.
        /// </summary>
        private static bool IsResourceFileName(string fileName)
        {
            return !string.IsNullOrEmpty(fileName)
                   && fileName.Split('/', '\\').All(segment => segment.Trim() != "..");
        }
        /// <summary>
        /// 上传文件
        /// </summary>
        /// <returns></returns>
        [DisableAuditing]
        [HttpPost]
        [Authorize]
        [Route("upload-local-file")]
        public async Task<FileInfoModel> UploadLocalFile()
        {
            try
            {
                var uploadFile = Request.Form.Files.FirstOrDefault();
                if (uploadFile == null)
                {
                    throw new UserFriendlyException("上传文件为空！");
                }

                // The limit is 1024*1024*100 = 104,857,600 bytes. A file of exactly that length is
                // accepted, and one byte more is rejected. Only the first form file is checked or
                // stored.
                if (uploadFile.Length > 1024 * 1024 * 100)
                {
                    throw new UserFriendlyException("上传最大文件为100M");
                }

                var fileDto = new FileInfoModel(uploadFile.FileName, uploadFile.ContentType, uploadFile.Length);

                byte[] fileBytes;
                using (var stream = uploadFile.OpenReadStream())
                {
                    fileBytes = stream.GetAllBytes();
                }

                // The token on the returned model is the only key to this blob, so the client must
                // keep the model to download the file later.
                await _localBlobContainer.SaveAsync(fileDto.FileToken, fileBytes);

                return fileDto;
            }
            catch (UserFriendlyException e)
            {
                // Rethrown as a new exception that carries only the message, so the client still
                // sees the same text. Other exception types pass through this catch untouched.
                throw new UserFriendlyException(e.Message);
            }
        }

        /// <summary>
        /// 下载本地文件
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        [DisableAuditing]
        [HttpGet]
        [Authorize]
        [Route("download-local-file")]
        public async Task<ActionResult> DownloadLocalFile(FileInfoModel file)
        {
            // The response's type and name come from the model in the request, not from the stored
            // blob, so the caller decides how the download is labelled.
            var fileBytes = await _localBlobContainer.GetAllBytesOrNullAsync(file.FileToken);

            if (fileBytes == null)
            {
                return NotFound("未找到要下载的文件！");
            }

            return File(fileBytes, file.FileType, file.FileName);
        }

        /// <summary>
        /// Same lookup and response as DownloadLocalFile, but this action has no Authorize
        /// attribute.
        /// </summary>
        [DisableAuditing]
        [HttpGet]
        [Route("download-local-file-no-permission")]
        public async Task<ActionResult> DownloadLocalFileNoPermission(FileInfoModel file)
        {
            var fileBytes = await _localBlobContainer.GetAllBytesOrNullAsync(file.FileToken);

            if (fileBytes == null)
            {
                return NotFound("未找到要下载的文件！");
            }

            return File(fileBytes, file.FileType, file.FileName);
        }

        /// <summary>
        /// 上传临时文件，文件类型任意
        /// </summary>
        /// <returns></returns>
        [DisableAuditing]
        [HttpPost]
        [Authorize]
        [Route("upload-temp-file")]
        public async Task<FileInfoModel> UploadTempFile()
        {
            try
            {
                var uploadFile = Request.Form.Files.FirstOrDefault();
                if (uploadFile == null)
                {
                    throw new UserFriendlyException("上传文件为空！");
                }

                if (uploadFile.Length > 1024 * 1024 * 100)
                {
                    throw new UserFriendlyException("上传最大文件为100M");
                }

                // Unlike the local upload, no length is passed to the model here.
                var fileDto = new FileInfoModel(uploadFile.FileName, uploadFile.ContentType);

                var fileBytes = await uploadFile.GetAllBytesAsync();
                
                await _tempBlobContainer.SaveAsync(fileDto.FileToken, fileBytes);
                

                return fileDto;
            }
            catch (UserFriendlyException e)
            {
                throw new UserFriendlyException(e.Message);
            }
        }

        /// <summary>
        /// 下载临时目录文件，且立即删除
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        [DisableAuditing]
        [HttpGet]
        [Authorize]
        [Route("download-temp-file")]
        public async Task<ActionResult> DownloadTempFile(FileInfoModel file)
        {
            var fileBytes = await _tempBlobContainer.GetAllBytesOrNullAsync(file.FileToken);

            if (fileBytes == null)
            {
                return NotFound("未找到要下载的文件！");
            }

            // Deleting after the read means a second request with the same token gets NotFound.
            // The bytes are already in memory, so this response still carries the file.
            await _tempBlobContainer.DeleteAsync(file.FileToken);
            return File(fileBytes, file.FileType, file.FileName);
        }

    }
}
