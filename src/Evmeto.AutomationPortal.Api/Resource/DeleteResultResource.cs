using System.Collections.Generic;
using Evmeto.AutomationPortal.Api.Domain.Exception;

namespace Evmeto.AutomationPortal.Api.Resource
{
    /// <summary>
    /// Answer to a delete: the id that was deleted, or the error.
    /// </summary>
    public class DeleteResultResource : BaseResponse
    {
        public int Id { get; set; }

        public DeleteResultResource()
        { }

        public DeleteResultResource(string errorMessage, string stackTrace) : base(errorMessage, stackTrace)
        {
        }

        public DeleteResultResource(HttpException exception) : base(exception.Message, exception.StackTrace, exception.HttpErrorCode)
        {
        }

        public DeleteResultResource(TokenExpiredException exception) : base(exception.ErrorMessages, exception.StackTrace, exception.HttpErrorCode)
        {
            TokenExpired = true;
        }
    }

    /// <summary>
    /// Body of a delete: Purge removes the row, otherwise it is flagged deleted.
    /// </summary>
    public class DeleteResource
    {
        public bool Purge { get; set; }
    }
}
