/*
 * Exposes equipment category operations over HTTP by passing each request unchanged to the
 * injected application service, so validation, persistence and mapping all happen there. Because
 * the controller also implements the service interface, its actions must match that contract; the
 * one service reference is its only state.
 */
using Volo.Abp.Application.Dtos;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp.Application.Services;
using Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentCategorys.Dtos;
using Volo.Abp;


namespace Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentCategorys
{
    [RemoteService(Name = "EquipmentManagementEquipmentCategory")]  //接口中心name
    [Route("/api/ics/equipment-management/equipment-categorys/equipment-category")]
    public class EquipmentCategoryController : EquipmentManagementController, IEquipmentCategoryAppService
    {
        /// <summary>
        /// Set once by the constructor; every action returns this service's task directly without
        /// awaiting it.
        /// </summary>
        private readonly IEquipmentCategoryAppService _service;

        public EquipmentCategoryController(IEquipmentCategoryAppService service)
        { 
            _service = service;
        }

        [HttpGet]
        [Route("list")]
        public virtual Task<ListResultDto<EquipmentCategoryDto>> GetAllListAsync()
        {
            return _service.GetAllListAsync();
        }
        [HttpPost]
        [Route("")]
        public virtual Task<EquipmentCategoryDto> CreateAsync(CreateEquipmentCategoryDto input)
        {
            return _service.CreateAsync(input);
        }
        [HttpPut]
        [Route("{id}")]
        public virtual Task<EquipmentCategoryDto> UpdateAsync(Guid id, UpdateEquipmentCategoryDto input)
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
        public virtual Task<EquipmentCategoryDto> GetAsync(Guid id)
        {
            return _service.GetAsync(id);
        }
        [HttpGet]
        [Route("")]
        public virtual Task<PagedResultDto<EquipmentCategoryDto>> GetListAsync(EquipmentCategoryGetListInput input)
        {
            return _service.GetListAsync(input);
        }
    }
}
