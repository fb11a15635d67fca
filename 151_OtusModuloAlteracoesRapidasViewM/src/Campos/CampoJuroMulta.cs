/*
 * Composite field built from up to three sub-fields: a CampoInteiro for the grace days, a
 * CampoDecimal for the percentage and, when calculation types are supplied, a code/description
 * list of them. Each sub-field gets a local code of 1, 2 or 3 and a label built from the parent
 * description. ObterDto gathers their values into one CampoJuroMultaDto.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos
{
    public class CampoJuroMulta : CampoViewModel
    {
        public CampoJuroMulta(int codigo, string descricao, IEnumerable<CodigoDescricaoDto> tipos = null)
            : base(codigo, descricao)
        {
            DiasCarencia = new CampoInteiro(1, "Dias de carência para cobrança de " + descricao);
            Percentual = new CampoDecimal(2, "Percentual de " + descricao);

            // A null or empty tipos leaves TipoCalculo null; CampoMulta, for example, passes none.
            if (HelperObject.IsNotNull(tipos)
                && tipos.Any())
            {
                TipoCalculo = new CampoListaCodigoDescricao(3, "Tipo do cálculo de " + descricao, tipos);
            }
        }

        public CampoInteiro DiasCarencia
        {
            get { return GetProperty(() => DiasCarencia); }
            set { SetProperty(() => DiasCarencia, value); }
        }

        public CampoDecimal Percentual
        {
            get { return GetProperty(() => Percentual); }
            set { SetProperty(() => Percentual, value); }
        }

        public CampoListaCodigoDescricao TipoCalculo
        {
            get { return GetProperty(() => TipoCalculo); }
            set { SetProperty(() => TipoCalculo, value); }
        }

        public override CampoDto ObterDto()
        {
            // TipoCalculo is sent as -1 when there is no TipoCalculo sub-field, otherwise as the
            // Codigo of its selected item.
            return new CampoJuroMultaDto
            {
                Campo = (OpcaoCampoAlteracaoRapida) Codigo,
                Percentual = Percentual.Valor,
                DiasCarencia = DiasCarencia.Valor,
                TipoCalculo = TipoCalculo?.Lista.ItemSelecionado.Codigo ?? -1
            };
        }
    }
}
