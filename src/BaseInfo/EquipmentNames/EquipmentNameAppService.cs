/*
 * Equipment name entity and its CRUD service, where each name points to a category by id; the
 * service adds a per-category unpaged list and filters the paged list by name substring.
 */
using Mapster;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentNames.Dtos;

namespace Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentNames;

public class EquipmentName : AggregateRoot<Guid>
{
    public string Name { get; set; }
    /// <summary>
    /// Holds a category id only; nothing here checks that the category exists.
    /// </summary>
    public Guid EquipmentCategoryId { get; set; }
}

public interface IEquipmentNameAppService : ICrudAppService<EquipmentNameDto, Guid, EquipmentNameGetListInput, CreateEquipmentNameDto, UpdateEquipmentNameDto>
{
    Task<ListResultDto<EquipmentNameDto>> GetAllListAsync(Guid? equipmentCategoryId);
}

public class EquipmentNameAppService : CrudAppService<EquipmentName, EquipmentNameDto, Guid, EquipmentNameGetListInput, CreateEquipmentNameDto, UpdateEquipmentNameDto>, IEquipmentNameAppService
{
    public EquipmentNameAppService(IRepository<EquipmentName, Guid> repository) : base(repository)
    {
    }

    /// <summary>
    /// Returns, without paging, all names whose EquipmentCategoryId equals the argument.
    /// </summary>
    public virtual async Task<ListResultDto<EquipmentNameDto>> GetAllListAsync(Guid? equipmentCategoryId)
    {
        return new ListResultDto<EquipmentNameDto>((await Repository.GetListAsync(x => x.EquipmentCategoryId == equipmentCategoryId)).Adapt<List<EquipmentNameDto>>());
    }

    /// <summary>
    /// A null or whitespace Filter means no filter; the category plays no part in this query.
    /// </summary>
    protected override async Task<IQueryable<EquipmentName>> CreateFilteredQueryAsync(EquipmentNameGetListInput input)
    {
        return (await Repository.GetQueryableAsync()).WhereIf(!input.Filter.IsNullOrWhiteSpace(), x => x.Name.Contains(input.Filter));
    }
}
