/*
 * Test record entity and CRUD service; it adds an unpaged list of all records and limits the paged
 * list to one equipment when an id is supplied.
 */
using Mapster;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.EquipmentManagement.EquipmentManage.EquipmentTestRecords.Dtos;

namespace Zalvotia.Ics.EquipmentManagement.EquipmentManage.EquipmentTestRecords;

public class EquipmentTestRecord : AggregateRoot<Guid>
{
    /// <summary>
    /// Refers to equipment by id, with no existence check here.
    /// </summary>
    public Guid EquipmentInfoId { get; set; }
    public DateTime TestTime { get; set; }
    public string Result { get; set; }
}

public interface IEquipmentTestRecordAppService : ICrudAppService<EquipmentTestRecordDto, Guid, EquipmentTestRecordGetListInput, CreateEquipmentTestRecordDto, UpdateEquipmentTestRecordDto>
{
    Task<ListResultDto<EquipmentTestRecordDto>> GetAllListAsync();
}

public class EquipmentTestRecordAppService : CrudAppService<EquipmentTestRecord, EquipmentTestRecordDto, Guid, EquipmentTestRecordGetListInput, CreateEquipmentTestRecordDto, UpdateEquipmentTestRecordDto>, IEquipmentTestRecordAppService
{
    public EquipmentTestRecordAppService(IRepository<EquipmentTestRecord, Guid> repository) : base(repository)
    {
    }

    /// <summary>
    /// All test records, ignoring paging and sorting.
    /// </summary>
    public virtual async Task<ListResultDto<EquipmentTestRecordDto>> GetAllListAsync()
    {
        return new ListResultDto<EquipmentTestRecordDto>((await Repository.GetListAsync()).Adapt<List<EquipmentTestRecordDto>>());
    }

    /// <summary>
    /// No EquipmentInfoId keeps all rows; with one, the base class counts, sorts and pages only
    /// that equipment's records, e.g. TotalCount 3 for an equipment tested three times.
    /// </summary>
    protected override async Task<IQueryable<EquipmentTestRecord>> CreateFilteredQueryAsync(EquipmentTestRecordGetListInput input)
    {
        return (await Repository.GetQueryableAsync()).WhereIf(input.EquipmentInfoId.HasValue, x => x.EquipmentInfoId == input.EquipmentInfoId);
    }
}
