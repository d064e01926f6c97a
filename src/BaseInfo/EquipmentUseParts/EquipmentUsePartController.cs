/*
 * Exposes the equipment use part operations over HTTP. Every action passes its arguments unchanged
 * to the injected IEquipmentUsePartAppService and returns that service's task, so validation,
 * persistence and paging all happen in the service.
 */
using System;
using System.Threading.Tasks;
using Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentUseParts.Dtos;
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;
using Volo.Abp.Application.Dtos;

namespace Zalvotia.Ics.EquipmentManagement.BaseInfo.EquipmentUseParts
{
    [RemoteService(true, Name = "EquipmentManagementEquipmentUsePart")]
    [Route("/api/ics/equipment-management/equipment-categorys/equipment-use-part")]
    public class EquipmentUsePartController : EquipmentManagementController, IEquipmentUsePartAppService
    {
        /// <summary>
        /// The controller also implements IEquipmentUsePartAppService, but this injected instance
        /// does the work; the controller keeps no other state.
        /// </summary>
        private readonly IEquipmentUsePartAppService _service;

        public EquipmentUsePartController(IEquipmentUsePartAppService service)
        {
            _service = service;
        }

        /// <summary>
        /// The literal list segment takes precedence over the {id} template in attribute routing,
        /// so a GET of list returns every part unpaged instead of being read as an id.
        /// </summary>
        [HttpGet]
        [Route("list")]
        public virtual Task<ListResultDto<EquipmentUsePartDto>> GetAllListAsync()
        {
            return _service.GetAllListAsync();
        }

        [HttpPost]
        [Route("")]
        public virtual Task<EquipmentUsePartDto> CreateAsync(CreateUpdateEquipmentUsePartDto input)
        {
            return _service.CreateAsync(input);
        }

        [HttpPut]
        [Route("{id}")]
        public virtual Task<EquipmentUsePartDto> UpdateAsync(Guid id, CreateUpdateEquipmentUsePartDto input)
        {
            return _service.UpdateAsync(id, input);
        }

        [HttpDelete]
        [Route("{id}")]
        public virtual Task DeleteAsync(Guid id)
        {
            return _service.DeleteAsync(id);
        }

        [HttpGet]
        [Route("{id}")]
        public virtual Task<EquipmentUsePartDto> GetAsync(Guid id)
        {
            return _service.GetAsync(id);
        }

        /// <summary>
        /// The empty route is shared with CreateAsync, and the HTTP verb chooses between a paged
        /// query and a create.
        /// </summary>
        [HttpGet]
        [Route("")]
        public virtual Task<PagedResultDto<EquipmentUsePartDto>> GetListAsync(EquipmentUsePartGetListInput input)
        {
            return _service.GetListAsync(input);
        }
    }
}
