/*
 * Builds a new header value provider from the current request's headers on each call, so every
 * request binds against its own headers.
 */
using System.Web.Http.Controllers;
using System.Web.Http.ValueProviders;

namespace System.Web.Http
{
    public class HeaderValueProviderFactory : ValueProviderFactory
    {
        public override IValueProvider GetValueProvider(HttpActionContext actionContext)
        {
            return new HeaderValueProvider(actionContext.Request.Headers);
        }
    }
}
