/*
 * Base for PIS/COFINS CST view models. It copies the CST code and description from the DTO and
 * decides whether the option to deduct PIS/COFINS from the net total is shown. Validity is derived
 * from pendencies, and subclasses supply their own Dto and pendencies.
 */
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models.DadosSistema;

namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins.CsSTPisCofins
{
    public abstract class CSTPISCOFINSViewModel : ViewModelValidationBase
    {
        public abstract PISCOFINSDto Dto();

        protected CSTPISCOFINSViewModel(CSTPISCOFINSDto cstPisCofinsDto)
        {
            Codigo = cstPisCofinsDto.Codigo;
            Descricao = cstPisCofinsDto.Descricao;
            // Both conditions must hold: an input CST hides the option, and so does an output CST
            // when the configuration's TransmitirNotaFiscalServico value is false.
            MostrarOpcaoAbaterValorPisCofinsDoTotalLiquido = cstPisCofinsDto.IsSaida && ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor;
        }

        public int Codigo { get; protected set; }

        public string Descricao { get; protected set; }

        public bool MostrarOpcaoAbaterValorPisCofinsDoTotalLiquido
        {
            get { return GetProperty(() => MostrarOpcaoAbaterValorPisCofinsDoTotalLiquido); }
            set { SetProperty(() => MostrarOpcaoAbaterValorPisCofinsDoTotalLiquido, value); }
        }

        /// <summary>
        /// Rebuilds the CST DTO from code and description only, and a subclass's Dto attaches it to
        /// its result.
        /// </summary>
        public CSTPISCOFINSDto ObterDto()
        {
            return new CSTPISCOFINSDto
            {
                Codigo = Codigo,
                Descricao = Descricao
            };
        }

        /// <summary>
        /// Valid exactly when the pendency list has no entries, so it follows whatever Pendencies a
        /// subclass reports.
        /// </summary>
        public override bool Valido
        {
            get { return !Pendencies.ToListEmptyWhenNull().Any(); }
        }
    }
}
