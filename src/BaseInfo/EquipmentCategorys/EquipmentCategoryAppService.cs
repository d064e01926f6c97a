/*
 * Equipment category entity and its CRUD service: the base class handles get, paged list, create,
 * update and delete, and this class adds an unpaged full list and narrows the paged list by a name
 * substring.
 */
using Mapster;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentCategorys.Dtos;

namespace Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentCategorys;

public class EquipmentCategory : AggregateRoot<Guid>
{
    public string Name { get; set; }
}

public interface IEquipmentCategoryAppService : ICrudAppService<EquipmentCategoryDto, Guid, EquipmentCategoryGetListInput, CreateEquipmentCategoryDto, UpdateEquipmentCategoryDto>
{
    Task<ListResultDto<EquipmentCategoryDto>> GetAllListAsync();
}

public class EquipmentCategoryAppService : CrudAppService<EquipmentCategory, EquipmentCategoryDto, Guid, EquipmentCategoryGetListInput, CreateEquipmentCategoryDto, UpdateEquipmentCategoryDto>, IEquipmentCategoryAppService
{
    public EquipmentCategoryAppService(IRepository<EquipmentCategory, Guid> repository) : base(repository)
    {
    }

    /// <summary>
    /// Returns every category, ignoring paging and sorting, mapped with Mapster.
    /// </summary>
    public virtual async Task<ListResultDto<EquipmentCategoryDto>> GetAllListAsync()
    {
        return new ListResultDto<EquipmentCategoryDto>((await Repository.GetListAsync()).Adapt<List<EquipmentCategoryDto>>());
    }

    /// <summary>
    /// The base paged list calls this before counting, sorting and paging; a null or whitespace
    /// Filter leaves the query untouched, while "pump" keeps only names containing "pump".
    /// </summary>
    protected override async Task<IQueryable<EquipmentCategory>> CreateFilteredQueryAsync(EquipmentCategoryGetListInput input)
    {
        return (await Repository.GetQueryableAsync()).WhereIf(!input.Filter.IsNullOrWhiteSpace(), x => x.Name.Contains(input.Filter));
    }
}
