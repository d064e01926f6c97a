/*
 * Category DTOs: the read model, a create input that the update input reuses unchanged, and a
 * paged, sortable list request carrying a name filter.
 */
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentCategorys.Dtos;

public class EquipmentCategoryDto : EntityDto<Guid>
{
    public string Name { get; set; }
}

public class CreateEquipmentCategoryDto
{
    public string Name { get; set; }
}

public class UpdateEquipmentCategoryDto : CreateEquipmentCategoryDto
{
}

public class EquipmentCategoryGetListInput : PagedAndSortedResultRequestDto
{
    public string Filter { get; set; }
}
