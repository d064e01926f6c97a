/*
 * In/out record entity and CRUD service; besides the base operations it lists everything unpaged,
 * inserts one record per equipment id from a batch input, and restricts the paged list to one
 * equipment when an id is given.
 */
using Mapster;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.EquipmentManagement.EquipmentManage.EquipmentInOutRecords.Dtos;

namespace Zalvotia.Ics.EquipmentManagement.EquipmentManage.EquipmentInOutRecords;

public class EquipmentInOutRecord : AggregateRoot<Guid>
{
    public Guid EquipmentInfoId { get; set; }
    public bool IsOut { get; set; }
    public DateTime OperationTime { get; set; }
    public string Remark { get; set; }
}

public interface IEquipmentInOutRecordAppService : ICrudAppService<EquipmentInOutRecordDto, Guid, EquipmentInOutRecordGetListInput, CreateEquipmentInOutRecordDto, UpdateEquipmentInOutRecordDto>
{
    Task<ListResultDto<EquipmentInOutRecordDto>> GetAllListAsync();
    Task CreateInOutRecords(CreateInOutRecordsDto createInOutRecordsDto);
}

public class EquipmentInOutRecordAppService : CrudAppService<EquipmentInOutRecord, EquipmentInOutRecordDto, Guid, EquipmentInOutRecordGetListInput, CreateEquipmentInOutRecordDto, UpdateEquipmentInOutRecordDto>, IEquipmentInOutRecordAppService
{
    public EquipmentInOutRecordAppService(IRepository<EquipmentInOutRecord, Guid> repository) : base(repository)
    {
    }

    public virtual async Task<ListResultDto<EquipmentInOutRecordDto>> GetAllListAsync()
    {
        return new ListResultDto<EquipmentInOutRecordDto>((await Repository.GetListAsync()).Adapt<List<EquipmentInOutRecordDto>>());
    }

    /// <summary>
    /// Example: ids [A, B] with IsOut true give two records, one for A and one for B, sharing time
    /// and remark. An empty array inserts nothing; a null array throws at the loop.
    /// </summary>
    public virtual async Task CreateInOutRecords(CreateInOutRecordsDto createInOutRecordsDto)
    {
        foreach (var equipmentInfoId in createInOutRecordsDto.EquipmentInfoIds)
        {
            // A fresh entity for each id; the batch's id array has no matching entity property, so
            // only direction, time and remark are copied before the id is set.
            var record = createInOutRecordsDto.Adapt<EquipmentInOutRecord>();
            record.EquipmentInfoId = equipmentInfoId;
            await Repository.InsertAsync(record);
        }
    }

    protected override async Task<IQueryable<EquipmentInOutRecord>> CreateFilteredQueryAsync(EquipmentInOutRecordGetListInput input)
    {
        return (await Repository.GetQueryableAsync()).WhereIf(input.EquipmentInfoId.HasValue, x => x.EquipmentInfoId == input.EquipmentInfoId);
    }
}
