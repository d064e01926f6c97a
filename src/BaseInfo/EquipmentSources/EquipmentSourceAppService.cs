/*
 * Equipment source entity and CRUD service with Excel round-tripping through a temporary blob
 * container. Import reads an uploaded workbook by its file token and upserts sources by exact
 * name. Export writes the filtered sources to a new workbook, stores it under a fresh token and
 * returns its file info. The exported headers are the same keys the import reads, so an export can
 * be fed back in.
 */
using Mapster;
using MiniExcelLibs;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.BlobStoring;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentSources.Dtos;
using Zalvotia.Ics.StaffManagement.FileManage;

namespace Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentSources;

public class EquipmentSource : AggregateRoot<Guid>
{
    public string Name { get; set; }
    public string Remark { get; set; }
}

public interface IEquipmentSourceAppService : ICrudAppService<EquipmentSourceDto, Guid, EquipmentSourceGetListInput, CreateEquipmentSourceDto, UpdateEquipmentSourceDto>
{
    Task<ListResultDto<EquipmentSourceDto>> GetAllListAsync();
    Task<string> ImportCreateOrUpdateEquipmentSources(FileInfoModel input);
    Task<FileInfoModel> GetEquipmentSourcesToExcel(EquipmentSourceGetListInput input);
}

public class EquipmentSourceAppService : CrudAppService<EquipmentSource, EquipmentSourceDto, Guid, EquipmentSourceGetListInput, CreateEquipmentSourceDto, UpdateEquipmentSourceDto>, IEquipmentSourceAppService
{
    /// <summary>
    /// Shared by import, which reads uploaded bytes from it, and export, which writes the generated
    /// workbook to it.
    /// </summary>
    private readonly IBlobContainer<TempFileSystemBlobContainer> _tempBlobContainer;

    public EquipmentSourceAppService(IRepository<EquipmentSource, Guid> repository,
        IBlobContainer<TempFileSystemBlobContainer> tempBlobContainer) : base(repository)
    {
        _tempBlobContainer = tempBlobContainer;
    }

    public virtual async Task<ListResultDto<EquipmentSourceDto>> GetAllListAsync()
    {
        return new ListResultDto<EquipmentSourceDto>((await Repository.GetListAsync()).Adapt<List<EquipmentSourceDto>>());
    }

    public virtual async Task<string> ImportCreateOrUpdateEquipmentSources(FileInfoModel input)
    {
        // The token must name a blob saved earlier; a missing blob ends the import with a
        // user-facing error before any row is touched.
        var fileBytes = await _tempBlobContainer.GetAllBytesOrNullAsync(input.FileToken);
        if (fileBytes == null)
        {
            throw new UserFriendlyException("未找到上传的文件！");
        }

        int created = 0, updated = 0;
        // Each row is a dictionary keyed by the header text of the first row. Example: rows A, B
        // and C where only B already exists give two inserts and one update, and the message
        // reports 2 and 1.
        foreach (IDictionary<string, object> row in new MemoryStream(fileBytes).Query(useHeaderRow: true))
        {
            var name = row["名称"]?.ToString();
            var remark = row["备注"]?.ToString();
            // The name match is exact; the first match wins and only its Remark is overwritten.
            var source = (await Repository.GetListAsync(x => x.Name == name)).FirstOrDefault();
            if (source == null)
            {
                await Repository.InsertAsync(new EquipmentSource { Name = name, Remark = remark });
                created++;
            }
            else
            {
                source.Remark = remark;
                await Repository.UpdateAsync(source);
                updated++;
            }
        }
        return $"导入成功：新增{created}条，更新{updated}条";
    }

    public virtual async Task<FileInfoModel> GetEquipmentSourcesToExcel(EquipmentSourceGetListInput input)
    {
        // Applies only the name filter; SkipCount, MaxResultCount and Sorting are ignored, so all
        // matching rows are exported. The anonymous property names become the sheet headers.
        var rows = (await CreateFilteredQueryAsync(input)).Select(x => new { 名称 = x.Name, 备注 = x.Remark }).ToList();
        var stream = new MemoryStream();
        stream.SaveAs(rows);
        // The size is read after writing; the constructor gives the file a new token, which is the
        // key the bytes are saved under.
        var file = new FileInfoModel("设备来源.xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", stream.Length);
        await _tempBlobContainer.SaveAsync(file.FileToken, stream.ToArray());
        return file;
    }

    protected override async Task<IQueryable<EquipmentSource>> CreateFilteredQueryAsync(EquipmentSourceGetListInput input)
    {
        return (await Repository.GetQueryableAsync()).WhereIf(!input.Filter.IsNullOrWhiteSpace(), x => x.Name.Contains(input.Filter));
    }
}
