// Stand-in for Volo.Abp.AspNetCore.Mvc and Volo.Abp.Auditing (not served): the members this module calls.
using System.Reflection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Modularity;
using Volo.Abp.Reflection;

namespace Volo.Abp.AspNetCore.Mvc
{
    public abstract class AbpController : Controller
    {
        protected Type LocalizationResource { get; set; }
    }

    public class AbpAspNetCoreMvcModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            var mvcBuilder = context.Services.AddControllers(options =>
            {
                options.Conventions.Add(new AbpRemoteServiceConvention());
                options.Filters.Add(new AbpExceptionFilter());
            });
            context.Services.ExecutePreConfiguredActions(mvcBuilder);
        }
    }

    // Complex parameters of POST and PUT actions of remote services bind from the JSON body.
    public class AbpRemoteServiceConvention : IActionModelConvention
    {
        public void Apply(ActionModel action)
        {
            if (!typeof(IRemoteService).IsAssignableFrom(action.Controller.ControllerType)
                || !action.Attributes.Any(a => a is HttpPostAttribute || a is HttpPutAttribute))
            {
                return;
            }

            foreach (var parameter in action.Parameters.Where(p => p.BindingInfo == null && !TypeHelper.IsPrimitiveExtended(p.ParameterType)))
            {
                parameter.BindingInfo = new BindingInfo { BindingSource = BindingSource.Body };
            }
        }
    }

    public class AbpExceptionFilter : IExceptionFilter
    {
        public void OnException(ExceptionContext context)
        {
            var statusCode = context.Exception switch
            {
                UserFriendlyException => 403,
                EntityNotFoundException => 404,
                _ => 0
            };
            // Other exception types pass through unhandled in this stub, while ABP answers them
            // with a JSON error and status 500.
            if (statusCode != 0)
            {
                context.Result = new ObjectResult(new { error = new { message = context.Exception.Message } }) { StatusCode = statusCode };
            }
        }
    }
}

namespace Volo.Abp.Auditing
{
    public class DisableAuditingAttribute : Attribute
    {
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AbpMvcBuilderExtensions
    {
        public static void AddApplicationPartIfNotExists(this IMvcBuilder mvcBuilder, Assembly assembly)
        {
            if (mvcBuilder.PartManager.ApplicationParts.OfType<AssemblyPart>().All(p => p.Assembly != assembly))
            {
                mvcBuilder.AddApplicationPart(assembly);
            }
        }
    }
}

namespace Microsoft.AspNetCore.Http
{
    public static class AbpFormFileExtensions
    {
        public static async Task<byte[]> GetAllBytesAsync(this IFormFile file)
        {
            await using var stream = file.OpenReadStream();
            return await stream.GetAllBytesAsync();
        }
    }
}
