/*
 * Use-part entity and CRUD service; create and update both take the same input type, and the
 * service adds an unpaged full list and filters the paged list by name substring.
 */
using Mapster;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentUseParts.Dtos;

namespace Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentUseParts;

public class EquipmentUsePart : AggregateRoot<Guid>
{
    public string Name { get; set; }
}

public interface IEquipmentUsePartAppService : ICrudAppService<EquipmentUsePartDto, Guid, EquipmentUsePartGetListInput, CreateUpdateEquipmentUsePartDto, CreateUpdateEquipmentUsePartDto>
{
    Task<ListResultDto<EquipmentUsePartDto>> GetAllListAsync();
}

public class EquipmentUsePartAppService : CrudAppService<EquipmentUsePart, EquipmentUsePartDto, Guid, EquipmentUsePartGetListInput, CreateUpdateEquipmentUsePartDto, CreateUpdateEquipmentUsePartDto>, IEquipmentUsePartAppService
{
    public EquipmentUsePartAppService(IRepository<EquipmentUsePart, Guid> repository) : base(repository)
    {
    }

    /// <summary>
    /// Returns all use parts regardless of paging or sorting input.
    /// </summary>
    public virtual async Task<ListResultDto<EquipmentUsePartDto>> GetAllListAsync()
    {
        return new ListResultDto<EquipmentUsePartDto>((await Repository.GetListAsync()).Adapt<List<EquipmentUsePartDto>>());
    }

    /// <summary>
    /// The base paged list counts, sorts and pages this query; a null or whitespace Filter returns
    /// every row, otherwise only names containing Filter.
    /// </summary>
    protected override async Task<IQueryable<EquipmentUsePart>> CreateFilteredQueryAsync(EquipmentUsePartGetListInput input)
    {
        return (await Repository.GetQueryableAsync()).WhereIf(!input.Filter.IsNullOrWhiteSpace(), x => x.Name.Contains(input.Filter));
    }
}
