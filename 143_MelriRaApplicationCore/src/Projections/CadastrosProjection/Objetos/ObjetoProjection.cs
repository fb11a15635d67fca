using MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Objetos
{
    public static class ObjetoProjection
    {
        public static ObjetoDto ProjectedAsDto(this Objeto objeto)
        {
            // A null entity becomes the ObjetoDtoNull null object rather than null. Morfar
            // recognises that object later and returns null for it.
            if (HelperObject.IsNull(objeto))
            {
                return new ObjetoDtoNull();
            }

            var objetoClassePaiDto = new ObjetoDto
            {
                Descricao = objeto.Descricao,
                Marca = objeto.Marca.ToStringEmptyWhenNull(),
                Modelo = objeto.Modelo.ToStringEmptyWhenNull(),
                PessoaReferencia = objeto.PessoaReferencia.ToStringOrEmpty(),
                Personalizado = CampoPersonalizadoProjection.ProjectedAsDto(objeto.CamposPersonalizado),
                Locacao = objeto.Locacao,
                QuantidadeLocacaoMesmoPeriodo = objeto.QuantidadeLocacaoMesmoPeriodo,
                PlanoContaCodigoUnico = objeto.PlanoContaCodigoUnico.ToStringEmptyWhenNull(),
                CentroCustoCodigoUnico = objeto.CentroCustoCodigoUnico.ToStringEmptyWhenNull()
            };

            // The result is cast back to ObjetoDto, so the subtype steps below write into the
            // instance that is returned.
            var objetoReturn = (ObjetoDto) EntityProjection.ProjectedAsDto(objetoClassePaiDto, objeto);

            objeto.ToDo<ObjetoVeiculo>(x => x.ProjectedAsVeiculo(objetoReturn));

            // This step runs after the vehicle step, and it also writes the Veiculo flag.
            objeto.ToDo<ObjetoSerial>(x => x.ProjectedAsSerial(objetoReturn));

            return objetoReturn;
        }

        public static void ProjectedAsVeiculo(this ObjetoVeiculo objetoVeiculo, ObjetoDto objetoDto)
        {
            // On null the method changes nothing, so Veiculo and the vehicle fields keep their DTO
            // defaults.
            if (HelperObject.IsNull(objetoVeiculo))
            {
                return;
            }

            // This flag is read back by Morfar through SetarVeiculo; ProjectedAsSerial sets it to
            // false.
            objetoDto.Veiculo = true;
            objetoDto.Placa = objetoVeiculo.Placa.ToStringEmptyWhenNull();
            objetoDto.Chassi = objetoVeiculo.Chassi.ToStringEmptyWhenNull();
            objetoDto.Renavam = objetoVeiculo.Renavam.ToStringEmptyWhenNull();
            objetoDto.Cor = objetoVeiculo.Cor.ToStringEmptyWhenNull();
            objetoDto.AnoFabricacao = objetoVeiculo.AnoFabricacao;
            // The fuel type becomes a nested DTO; Morfar reads back only its Codigo.
            objetoDto.TipoCombustivel = objetoVeiculo.TipoCombustivel.ProjectedAsDto();
            objetoDto.Cilindrada = objetoVeiculo.Cilindrada.ToStringEmptyWhenNull();
            objetoDto.Potencia = objetoVeiculo.Potencia.ToStringEmptyWhenNull();
            objetoDto.Motor = objetoVeiculo.Motor.ToStringEmptyWhenNull();
            objetoDto.Segmento = objetoVeiculo.Segmento.ToStringEmptyWhenNull();
        }

        public static void ProjectedAsSerial(this ObjetoSerial objetoSerial, ObjetoDto objetoDto)
        {
            if (HelperObject.IsNull(objetoSerial))
            {
                return;
            }

            objetoDto.Veiculo = false;
            objetoDto.Serial = objetoSerial.Serial.ToStringEmptyWhenNull();
        }

        public static IEnumerable<ObjetoDto> ProjectedAsCollectionDto(this IEnumerable<Objeto> objetos)
        {
            // Null input becomes an empty list, so the Any check below never sees null.
            var listaObjetos = objetos.ToListEmptyWhenNull();

            if (listaObjetos.Any())
            {
                // Select is lazy, so each Objeto is projected only when the result is enumerated.
                return listaObjetos.Select(ProjectedAsDto);
            }

            // An empty List of ObjetoDtoNull can be typed as IEnumerable of ObjetoDto through
            // covariance. Either null or empty input therefore yields zero items.
            IEnumerable<ObjetoDto> result = new List<ObjetoDtoNull>();

            return result;
        }

        public static Objeto Morfar(this ObjetoDto objetoDto)
        {
            // An ObjetoDtoNull skips the factory and yields null.
            if (!objetoDto.Is<ObjetoDtoNull>())
            {
                // Personalizado, TipoCombustivel, PlanoConta and CentroCusto are dereferenced
                // here, so they must be non-null. The plan and cost-centre codes come from the
                // PlanoConta and CentroCusto objects. They do not come from the
                // PlanoContaCodigoUnico and CentroCustoCodigoUnico strings that ProjectedAsDto
                // fills.
                var objeto =
                    FluentFactory<ObjetoFactory>.Init()
                        .SetarAtivo(objetoDto.Ativo)
                        .SetarVersao(objetoDto.Versao)
                        .SetarId(objetoDto.Id)
                        .SetarDescricao(objetoDto.Descricao)
                        .SetarVeiculo(objetoDto.Veiculo)
                        .SetarSerial(objetoDto.Serial)
                        .SetarPlaca(objetoDto.Placa)
                        .SetarCampoPersonalizado(CampoPersonalizadoProjection.MorfarCollection(objetoDto.Personalizado.Campos))
                        .SetarChassi(objetoDto.Chassi)
                        .SetarModelo(objetoDto.Modelo)
                        .SetarMarca(objetoDto.Marca)
                        .SetarRenavam(objetoDto.Renavam)
                        .SetarAnoFabricacao(objetoDto.AnoFabricacao)
                        .SetarCor(objetoDto.Cor)
                        .SetarTipoCombustivel(objetoDto.TipoCombustivel.Codigo)
                        .SetarPessoaReferencia(objetoDto.PessoaReferencia)
                        .SetarLocacao(objetoDto.Locacao)
                        .SetarQuantidadeLocacaoMesmoPeriodo(objetoDto.QuantidadeLocacaoMesmoPeriodo)
                        .SetarPlanoContaCodigoUnico(objetoDto.PlanoConta.CodigoUnico)
                        .SetarCentroCustoCodigoUnico(objetoDto.CentroCusto.CodigoUnico)
                        .SetarCilindrada(objetoDto.Cilindrada)
                        .SetarPotencia(objetoDto.Potencia)
                        .SetarMotor(objetoDto.Motor)
                        .SetarSegmento(objetoDto.Segmento)
                        .Criar();

                return objeto;
            }

            return null;
        }

        public static ObjetoMobileDto ProjectedAsMobileDto(this Objeto objeto)
        {
            // A null entity yields a DTO with empty strings rather than null.
            if (objeto.IsNull())
            {
                return new ObjetoMobileDto
                {
                    Descricao = string.Empty,
                    PessoaReferencia = string.Empty,
                    PlacaSerial = string.Empty
                };
            }

            var objetoClassePaiDto = new ObjetoMobileDto
            {
                Descricao = objeto.Descricao.ToStringEmptyWhenNull(),
                PessoaReferencia = objeto.PessoaReferencia.ToStringEmptyWhenDefault(),
                PlacaSerial = objeto.To<ObjetoSerial>()?.Serial ?? objeto.To<ObjetoVeiculo>()?.Placa ?? string.Empty
            };

            var objetoMobile = EntityProjection.ProjectedAsDto(objetoClassePaiDto, objeto);

            // Unlike the cast in ProjectedAsDto, as yields null instead of throwing if the base
            // projection returns another type.
            return objetoMobile as ObjetoMobileDto;
        }

        public static IEnumerable<ObjetoMobileDto> ProjectedAsMobileCollectionDto(this IEnumerable<Objeto> objetos)
        {
            var listaObjetos = objetos.ToListEmptyWhenNull();

            if (!listaObjetos.Any())
            {
                // The empty case here uses Enumerable.Empty, while the other collection method
                // uses an empty null-object list; both yield zero items.
                return Enumerable.Empty<ObjetoMobileDto>();
            }

            return listaObjetos.Select(ProjectedAsMobileDto);
        }
    }
}
