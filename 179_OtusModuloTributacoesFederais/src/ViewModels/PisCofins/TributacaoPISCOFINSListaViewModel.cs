/*
 * Lists PIS/COFINS taxations for the session, using separate services for active and inactive
 * records. It gives the list base the names of the add and update form views so that the base can
 * open them by name.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.TributacoesFederais.Views.PisCofins;

namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins
{
    public class TributacaoPISCOFINSListaViewModel : ListaEntity<TributacaoPisCofinsDto, TributacaoPISCOFINSViewModel,
        ITributacaoPISCOFINSModuleService, TributacaoPISCOFINS>
    {
        public TributacaoPISCOFINSListaViewModel(Infraestrutura.Interfaces.ISessao sessao,
            IEntityAtivos<TributacaoPisCofinsDto, ITributacaoPISCOFINSModuleService> ativos,
            IEntityInativos<TributacaoPisCofinsDto, ITributacaoPISCOFINSModuleService> inativos)
            : base(sessao, typeof(TributacaoPISCOFINSFichaAdicionarView).Name,
                typeof(TributacaoPISCOFINSFichaAtualizarView).Name, ativos, inativos)
        {
        }
    }
}
