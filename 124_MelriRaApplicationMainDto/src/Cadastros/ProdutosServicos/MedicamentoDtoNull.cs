/*
 * Null-object medicine: every getter returns empty text, zero or a new Null variant of the related
 * DTO, whatever was assigned through the inherited setters. Code holding an absent medicine can
 * therefore read any member, nested ones included, without null checks.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos {
	public class MedicamentoDtoNull : MedicamentoDto
	{

        public override string RegistroMinisterioSaude
        {
            get
            {
                return string.Empty;
            }
        }

        public override string CodigoAbcFarma
        {
            get
            {
                return string.Empty;
            }
        }

        public override string CodigoGuiaDaFarmacia
        {
            get
            {
                return string.Empty;
            }
        }

        public override string Formula
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Each read builds a fresh UsoProlongadoDtoNull, so a reference comparison between two
        /// reads is false. The same holds for the other DTO-typed getters below.
        /// </summary>
        public override UsoProlongadoDto UsoProlongado
        {
            get
            {
                return new UsoProlongadoDtoNull();
            }
        }

        public override TipoMedicamentoDto TipoMedicamento
        {
            get
            {
                return new TipoMedicamentoDtoNull();
            }
        }

        public override ClasseTerapeuticaDto ClasseTerapeutica
        {
            get
            {
                return new ClasseTerapeuticaDtoNull();
            }
        }

        public override UnidadeMedidaMedicamentoDto UnidadeMedidaMedicamento
        {
            get
            {
                return new UnidadeMedidaMedicamentoDtoNull();
            }
        }

        public override string Laboratorio
        {
            get
            {
                return string.Empty;
            }
        }

        public override string PrincipioAtivo
        {
            get
            {
                return string.Empty;
            }
        }

        public override DCBAnvisaDto DenominacaoComumBrasileiraAnvisa
        {
            get
            {
                return new DCBAnvisaDtoNull();
            }
        }

        /// <summary>
        /// A zero price here equals the base default, so a zero alone doesn't tell an absent
        /// medicine from one whose price was never set.
        /// </summary>
        public override decimal PrecoMaximoConsumidor
        {
            get
            {
                return decimal.Zero;
            }
        }

        public override decimal PrecoUnitarioApresentacaoReferenciaBolsaFamilia
        {
            get
            {
                return decimal.Zero;
            }
        }

    }
}
