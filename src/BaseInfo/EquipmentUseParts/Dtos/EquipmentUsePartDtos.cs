/*
 * Use-part DTOs: a read model, one input type shared by create and update, and a list request with
 * a name filter.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentUseParts.Dtos;

public class EquipmentUsePartDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class CreateUpdateEquipmentUsePartDto
{
    public string Name { get; set; }
}

public class EquipmentUsePartGetListInput : PagedAndSortedResultRequestDto
{
    public string Filter { get; set; }
}
