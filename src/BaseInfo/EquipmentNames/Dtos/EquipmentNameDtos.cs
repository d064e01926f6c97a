/*
 * Equipment name DTOs; each name carries the id of its category, the update input reuses the
 * create input, and the list request adds a name filter.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentNames.Dtos;

public class EquipmentNameDto : EntityDto<Guid>
{
    public string Name { get; set; }
    public Guid EquipmentCategoryId { get; set; }
}

public class CreateEquipmentNameDto
{
    public string Name { get; set; }
    public Guid EquipmentCategoryId { get; set; }
}

public class UpdateEquipmentNameDto : CreateEquipmentNameDto
{
}

public class EquipmentNameGetListInput : PagedAndSortedResultRequestDto
{
    public string Filter { get; set; }
}
