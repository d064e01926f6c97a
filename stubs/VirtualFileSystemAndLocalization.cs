// Stand-in for Volo.Abp.VirtualFileSystem, .Localization and .UI (not served): files of the output folder.
using Microsoft.Extensions.FileProviders;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.VirtualFileSystem
{
    public interface IVirtualFileProvider : IFileProvider
    {
    }

    public class VirtualFileProvider : PhysicalFileProvider, IVirtualFileProvider, ISingletonDependency
    {
        public VirtualFileProvider() : base(AppContext.BaseDirectory)
        {
        }
    }
}

namespace Volo.Abp.Localization
{
    public class AbpLocalizationOptions
    {
        public LocalizationResourceDictionary Resources { get; } = new();
    }

    public class LocalizationResourceDictionary : Dictionary<Type, LocalizationResource>
    {
        public LocalizationResource Add<TResource>()
        {
            // Adding a resource type twice replaces it in this stub; ABP throws.
            return this[typeof(TResource)] = new LocalizationResource();
        }

        public LocalizationResource Get<TResource>()
        {
            // A missing type throws KeyNotFoundException here, where ABP throws AbpException.
            return this[typeof(TResource)];
        }
    }

    public class LocalizationResource
    {
        public List<Type> BaseResourceTypes { get; } = new();

        public LocalizationResource AddBaseTypes(params Type[] types)
        {
            BaseResourceTypes.AddRange(types);
            return this;
        }
    }
}

namespace Localization.Resources.AbpUi
{
    public class AbpUiResource
    {
    }
}
