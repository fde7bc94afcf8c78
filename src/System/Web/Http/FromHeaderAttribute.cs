/*
 * Lets a Web API action parameter be bound from HTTP request headers. GetBinding looks up the
 * model binder for the parameter's type and pairs it with a header value provider factory as the
 * only value source.
 */
using System.Web.Http.Controllers;
using System.Web.Http.ModelBinding;
using System.Web.Http.ValueProviders;

namespace System.Web.Http
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Parameter, Inherited = true, AllowMultiple = false)]
    public class FromHeaderAttribute : ModelBinderAttribute
    {
        /// <summary>
        /// Returns a binding that reads the parameter from the request headers
        /// through a <see cref="HeaderValueProviderFactory"/>.
        /// </summary>
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            if (parameter == null) throw new ArgumentNullException(nameof(parameter));
            // A fresh ModelBinderAttribute looks up the binder from the configuration for the
            // parameter type, so header strings still get converted to that type.
            var modelBinder = new ModelBinderAttribute().GetModelBinder(parameter.Configuration, parameter.ParameterType);

            return new ModelBinderParameterBinding(parameter, modelBinder, new ValueProviderFactory[] { new HeaderValueProviderFactory() });
        }
    }
}
