/*
 * Equipment entity and CRUD service plus read-only views that join in related names. The base
 * class handles CRUD over equipment; a single record or the filtered set is enriched by
 * MapToMobileDtosAsync, which reads the name, category, source, use-part and staff tables straight
 * from the DbContext and fills display names in memory. The enriched list is written to an Excel
 * workbook in the temporary blob container, and the service also exposes the staff list and
 * configuration values under the Settings section.
 */
using Mapster;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.BlobStoring;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentCategorys;
using Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentNames;
using Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentSources;
using Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentUseParts;
using Zalvotia.Ics.EquipmentManagement.EntityFrameworkCore;
using Zalvotia.Ics.EquipmentManagement.EquipmentManage.EquipmentInfos.Dtos;
using Zalvotia.Ics.StaffManagement.FileManage;
using Zalvotia.Ics.StaffManagement.StaffManage;
using Zalvotia.Ics.StaffManagement.StaffManage.Dtos;

namespace Zalvotia.Ics.EquipmentManagement.EquipmentManage.EquipmentInfos;

public class EquipmentInfo : AggregateRoot<Guid>
{
    public string Code { get; set; }
    public Guid EquipmentNameId { get; set; }
    public Guid EquipmentSourceId { get; set; }
    public Guid EquipmentUsePartId { get; set; }
    public Guid? StaffId { get; set; }
}

public interface IEquipmentInfoAppService : ICrudAppService<EquipmentInfoDto, Guid, EquipmentInfoGetListInput, CreateEquipmentInfoDto, UpdateEquipmentInfoDto>
{
    Task<ListResultDto<EquipmentInfoDto>> GetAllListAsync();
    Task<ListResultDto<StaffInfoDto>> GetAllStaffListAsync();
    Task<MobileEquipmentInfoDto> GetNoPermissionAsync(Guid id);
    Task<FileInfoModel> GetEquipmentInfosToExcel(EquipmentInfoGetListInput input);
    Task<string> GetSettingValue(string settingName);
}

public class EquipmentInfoAppService : CrudAppService<EquipmentInfo, EquipmentInfoDto, Guid, EquipmentInfoGetListInput, CreateEquipmentInfoDto, UpdateEquipmentInfoDto>, IEquipmentInfoAppService
{
    /// <summary>
    /// Used to read other aggregates, staff among them, without their repositories.
    /// </summary>
    private readonly EquipmentManagementDbContext _dbContext;
    private readonly IBlobContainer<TempFileSystemBlobContainer> _tempBlobContainer;
    private readonly IConfiguration _configuration;

    public EquipmentInfoAppService(IRepository<EquipmentInfo, Guid> repository,
        EquipmentManagementDbContext dbContext,
        IBlobContainer<TempFileSystemBlobContainer> tempBlobContainer,
        IConfiguration configuration) : base(repository)
    {
        _dbContext = dbContext;
        _tempBlobContainer = tempBlobContainer;
        _configuration = configuration;
    }

    public virtual async Task<ListResultDto<EquipmentInfoDto>> GetAllListAsync()
    {
        return new ListResultDto<EquipmentInfoDto>((await Repository.GetListAsync()).Adapt<List<EquipmentInfoDto>>());
    }

    /// <summary>
    /// Returns every staff row, unpaged.
    /// </summary>
    public virtual async Task<ListResultDto<StaffInfoDto>> GetAllStaffListAsync()
    {
        return new ListResultDto<StaffInfoDto>((await _dbContext.Set<StaffInfo>().ToListAsync()).Adapt<List<StaffInfoDto>>());
    }

    /// <summary>
    /// Loads one equipment by id and reuses the batch mapper on a one-item list, so index 0 is its
    /// enriched DTO.
    /// </summary>
    public virtual async Task<MobileEquipmentInfoDto> GetNoPermissionAsync(Guid id)
    {
        return (await MapToMobileDtosAsync(new List<EquipmentInfo> { await Repository.GetAsync(id) }))[0];
    }

    public virtual async Task<FileInfoModel> GetEquipmentInfosToExcel(EquipmentInfoGetListInput input)
    {
        var stream = new MemoryStream();
        // Exports all rows matching the code filter, ignoring paging and sorting; the public
        // properties of the enriched DTO become the columns.
        MiniExcelLibs.MiniExcel.SaveAs(stream, await MapToMobileDtosAsync((await CreateFilteredQueryAsync(input)).ToList()));
        // The size is read after writing; the new file info's token is the key the bytes are saved
        // under.
        var file = new FileInfoModel("设备信息.xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", stream.Length);
        await _tempBlobContainer.SaveAsync(file.FileToken, stream.ToArray());
        return file;
    }

    public virtual Task<string> GetSettingValue(string settingName)
    {
        // The colon is the configuration section separator: "Theme" reads Settings:Theme, and a
        // missing key gives null.
        return Task.FromResult(_configuration["Settings:" + settingName]);
    }

    protected override async Task<IQueryable<EquipmentInfo>> CreateFilteredQueryAsync(EquipmentInfoGetListInput input)
    {
        // Code substring filter; a null or whitespace Filter keeps every row.
        return (await Repository.GetQueryableAsync()).WhereIf(!input.Filter.IsNullOrWhiteSpace(), x => x.Code.Contains(input.Filter));
    }

    /// <summary>
    /// Each call loads the five lookup tables whole into dictionaries keyed by id, so its cost
    /// grows with table size, not with the number of records mapped.
    /// </summary>
    private async Task<List<MobileEquipmentInfoDto>> MapToMobileDtosAsync(List<EquipmentInfo> equipmentInfos)
    {
        var names = await _dbContext.Set<EquipmentName>().ToDictionaryAsync(x => x.Id);
        var categoryNames = await _dbContext.Set<EquipmentCategory>().ToDictionaryAsync(x => x.Id, x => x.Name);
        var sourceNames = await _dbContext.Set<EquipmentSource>().ToDictionaryAsync(x => x.Id, x => x.Name);
        var usePartNames = await _dbContext.Set<EquipmentUsePart>().ToDictionaryAsync(x => x.Id, x => x.Name);
        var staffNames = await _dbContext.Set<StaffInfo>().ToDictionaryAsync(x => x.Id, x => x.Name);
        return equipmentInfos.Select(x =>
        {
            var dto = x.Adapt<MobileEquipmentInfoDto>();
            var name = names.GetValueOrDefault(x.EquipmentNameId);
            dto.EquipmentName = name?.Name;
            // The category comes through the name's EquipmentCategoryId, so an equipment whose
            // name row is missing gets null for both name and category.
            dto.EquipmentCategoryName = name == null ? null : categoryNames.GetValueOrDefault(name.EquipmentCategoryId);
            dto.EquipmentSourceName = sourceNames.GetValueOrDefault(x.EquipmentSourceId);
            dto.EquipmentUsePartName = usePartNames.GetValueOrDefault(x.EquipmentUsePartId);
            // No lookup is made when StaffId is null, and an unknown id also gives null instead of
            // throwing.
            dto.StaffName = x.StaffId.HasValue ? staffNames.GetValueOrDefault(x.StaffId.Value) : null;
            return dto;
        }).ToList();
    }
}
