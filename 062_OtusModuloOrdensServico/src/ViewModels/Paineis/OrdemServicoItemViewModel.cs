/*
 * Wraps one service-order movement as a list item, copying its number, its first object or animal,
 * and a highlight text. It also builds the command parameter that opens that order in the
 * outgoing-movement list.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using System.Linq;

namespace Otus.Modulo.OrdensServico.ViewModels.Paineis
{
    public class OrdemServicoItemViewModel : BindableBase
    {
        public bool IsPet => DadosSistema.IsPet;

        public long Numero { get; set; }

        public string Objeto { get; set; }

        public string Animal { get; set; }

        public string CampoDestaque { get; set; }

        public MovimentacaoDto MovimentacaoDto { get; }

        /// <summary>
        /// The highlight is the printable value of the custom field configured as the order
        /// highlight, taken from the first animal if there are animals, otherwise from the first
        /// object. If that field is missing, or there is neither an animal nor an object, the
        /// customer's name is used. Example: one object, no animals, and the object lacks the
        /// configured field, so Pessoa.Nome is shown.
        /// </summary>
        public OrdemServicoItemViewModel(MovimentacaoDto movimentacaoDto)
        {
            MovimentacaoDto = movimentacaoDto;

            Numero = movimentacaoDto.Numero;

            if (movimentacaoDto.Objetos.Any())
            {
                Objeto = movimentacaoDto.Objetos.FirstOrDefault().Objeto.ToTextPlacaSerial;

                CampoDestaque = movimentacaoDto.Objetos.FirstOrDefault()?
                    .Personalizado.Campos.FirstOrDefault(x =>
                        x.TipoPersonalizado.Id.Equals(DadosSistema.ConfiguracaoDto.Saida
                            .OrdemServicoCampoDestaque.Referencia))?.ValorParaImpressao
                    ?? movimentacaoDto.Pessoa.Nome;
            }

            if (movimentacaoDto.Animais.Any())
            {
                Animal = movimentacaoDto.Animais.FirstOrDefault().AnimalNome;

                CampoDestaque = movimentacaoDto.Animais.FirstOrDefault()?.Personalizado.Campos.FirstOrDefault(x =>
                                    x.TipoPersonalizado.Id.Equals(
                                        DadosSistema.ConfiguracaoDto.Saida.OrdemServicoCampoDestaque.Referencia))
                                    ?.ValorParaImpressao
                                ?? movimentacaoDto.Pessoa.Nome;
            }
            else
            {
                CampoDestaque = CampoDestaque ?? movimentacaoDto.Pessoa.Nome;
            }
        }

        public ISelecaoCommandParameter DavOsCommandParameter
        {
            // Each read builds a new parameter carrying the current MovimentacaoDto and
            // CampoDestaque under the keys "PesquisarDavOs" and "CampoDestaque".
            get { return ObterCommandParameter(); }
        }

        private ISelecaoCommandParameter ObterCommandParameter()
        {
            var cmd = new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView", dto =>
            {

            }, true);

            cmd.AdicionarParametro("PesquisarDavOs", MovimentacaoDto);
            cmd.AdicionarParametro("CampoDestaque", CampoDestaque);

            return cmd;
        }
    }
}
