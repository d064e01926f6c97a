/*
 * Passes create, update, delete, single-get, paged and per-category list requests for equipment
 * names to the injected application service, returning its tasks without awaiting or changing
 * them. Implementing the service interface itself ties each action to a method of that contract.
 */
using Volo.Abp.Application.Dtos;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentNames.Dtos;
using Volo.Abp;

namespace Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentNames
{
    [RemoteService(Name = "EquipmentManagementEquipmentName")]  //接口中心name
    [Route("/api/ics/equipment-management/equipment-categorys/equipment-name")]
    public class EquipmentNameController : EquipmentManagementController, IEquipmentNameAppService
    {
        /// <summary>
        /// The controller's only state; assigned once in the constructor and used by every action.
        /// </summary>
        private readonly IEquipmentNameAppService _service;

        public EquipmentNameController(IEquipmentNameAppService service)
        { 
            _service = service;
        }
         
        

        [HttpPost]
        [Route("")]
        public virtual Task<EquipmentNameDto> CreateAsync(CreateEquipmentNameDto input)
        {
            return _service.CreateAsync(input);
        }
        [HttpPut]
        [Route("{id}")]
        public virtual Task<EquipmentNameDto> UpdateAsync(Guid id, UpdateEquipmentNameDto input)
        {
            return _service.UpdateAsync(id,input);
        }
        [HttpDelete]
        [Route("{id}")]
        public virtual Task DeleteAsync(Guid id)
        {
            return _service.DeleteAsync(id);
        }
        [HttpGet]
        [Route("{id}")]
        public virtual Task<EquipmentNameDto> GetAsync(Guid id)
        {
            return _service.GetAsync(id);
        }
        [HttpGet]
        [Route("")]
        public virtual Task<PagedResultDto<EquipmentNameDto>> GetListAsync(EquipmentNameGetListInput input)
        {
            return _service.GetListAsync(input);
        }
        [HttpGet]
        [Route("list/{equipmentCategoryId}")]
        public virtual Task<ListResultDto<EquipmentNameDto>> GetAllListAsync(Guid? equipmentCategoryId)
        {
            return _service.GetAllListAsync(equipmentCategoryId);
        }
    }
}
