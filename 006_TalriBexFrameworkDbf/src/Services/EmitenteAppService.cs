/*
 * Reports the issuer's tax regime by converting the string setting on the injected DbfContext into
 * a TipoRegimeTributario through the StringToEnum helper.
 */
using TalriBex.Dbf.Framework.Context;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;
using System.Threading.Tasks;

namespace TalriBex.FrameworkDbf.Services
{
    public class EmitenteAppService : IEmitenteAppService
    {
        private readonly DbfContext _dbfContext;
        public EmitenteAppService(DbfContext dbfContext)
        {
            _dbfContext = dbfContext;
        }

        public async Task<TipoRegimeTributario> ObterRegimeTributarioEmitente()
        {
            // Task.FromResult wraps an already computed value, so the conversion runs
            // synchronously and the await completes at once.
            return await Task.FromResult(_dbfContext.TipoRegimeTributarioEmitente.StringToEnum<TipoRegimeTributario>());
        }
    }
}
