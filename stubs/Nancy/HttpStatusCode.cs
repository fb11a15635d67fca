// Stand-in for Nancy's HttpStatusCode (the Nancy package is served by no registry): the statuses
// that the suite's modules and this stand-in answer with.
namespace Nancy
{
    public enum HttpStatusCode
    {
        OK = 200,
        SeeOther = 303,
        BadRequest = 400,
        Unauthorized = 401,
        NotFound = 404,
        InternalServerError = 500
    }
}
