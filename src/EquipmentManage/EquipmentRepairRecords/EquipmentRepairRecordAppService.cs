/*
 * Repair record entity and CRUD service; it adds an unpaged list of all records and limits the
 * paged list to one equipment when an id is supplied.
 */
using Mapster;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.EquipmentManagement.EquipmentManage.EquipmentRepairRecords.Dtos;

namespace Zalvotia.Ics.EquipmentManagement.EquipmentManage.EquipmentRepairRecords;

public class EquipmentRepairRecord : AggregateRoot<Guid>
{
    /// <summary>
    /// Equipment id only; nothing here checks that the equipment exists.
    /// </summary>
    public Guid EquipmentInfoId { get; set; }
    public DateTime RepairTime { get; set; }
    public string Content { get; set; }
}

public interface IEquipmentRepairRecordAppService : ICrudAppService<EquipmentRepairRecordDto, Guid, EquipmentRepairRecordGetListInput, CreateEquipmentRepairRecordDto, UpdateEquipmentRepairRecordDto>
{
    Task<ListResultDto<EquipmentRepairRecordDto>> GetAllListAsync();
}

public class EquipmentRepairRecordAppService : CrudAppService<EquipmentRepairRecord, EquipmentRepairRecordDto, Guid, EquipmentRepairRecordGetListInput, CreateEquipmentRepairRecordDto, UpdateEquipmentRepairRecordDto>, IEquipmentRepairRecordAppService
{
    public EquipmentRepairRecordAppService(IRepository<EquipmentRepairRecord, Guid> repository) : base(repository)
    {
    }

    /// <summary>
    /// Every repair record, regardless of paging or sorting input.
    /// </summary>
    public virtual async Task<ListResultDto<EquipmentRepairRecordDto>> GetAllListAsync()
    {
        return new ListResultDto<EquipmentRepairRecordDto>((await Repository.GetListAsync()).Adapt<List<EquipmentRepairRecordDto>>());
    }

    /// <summary>
    /// Without EquipmentInfoId the query stays whole; with it, only that equipment's records remain
    /// before the base class counts, sorts and pages them.
    /// </summary>
    protected override async Task<IQueryable<EquipmentRepairRecord>> CreateFilteredQueryAsync(EquipmentRepairRecordGetListInput input)
    {
        return (await Repository.GetQueryableAsync()).WhereIf(input.EquipmentInfoId.HasValue, x => x.EquipmentInfoId == input.EquipmentInfoId);
    }
}
