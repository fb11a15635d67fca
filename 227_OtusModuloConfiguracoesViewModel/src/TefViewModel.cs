/*
 * Edits the TEF settings: the default manager and the card administrator. The manager is chosen in
 * a combo box filled from the TipoTef enum, and the administrator is a person picked through a
 * selection field. ProjectedAsViewModel positions the combo box by description and copies the
 * administrator reference and description from the stored configuration. AtualizarDto rebuilds a
 * configuration from the current selections and stores it in the client configuration.
 */
using System.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Commands;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mensageiro;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class TefViewModel : ViewModelDtoBase<ConfiguracaoTef>
    {
        private readonly ConfiguracaoTef _tef;

        public ComboBoxViewModel Gerenciador { get; protected set; }
        public SelecaoValidacaoViewModel<PessoaDto> AdministradoraCartao { get; protected set; }

        public TefViewModel(ConfiguracaoTef tef) : base(tef)
        {
            _tef = tef;

            // Codigo is the index in the enumerated pairs; the enum value is recovered later from
            // the description alone.
            var opcoes = HelperEnum.ObterParDeValores<TipoTef>().Select((pair, i) => new CodigoDescricaoDto
            {
                Descricao = pair.Value.RetornarDescricao(),
                Codigo = i
            });

            Gerenciador = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Gerenciador padrão do TEF", Opcoes = opcoes, Valor = 0 });
            Gerenciador.ComboBox.PosicionarNoPrimeiro();

            // The person list view named here supplies candidates. The validator accepts only a
            // person whose legal-entity card administrator data is not of type
            // AdministradoraCartaoDtoNull, and otherwise shows the given message.
            AdministradoraCartao = new SelecaoValidacaoViewModel<PessoaDto>(
                new SelecaoDto { Titulo = "Administradora de cartão" },
                "PessoaListaView",
                new ValidateParameterPessoa<PessoaDto>(x => x.Juridica.AdministradoraCartao.Is<AdministradoraCartaoDtoNull>() == false, "Selecione uma pessoa do tipo 'Administradora de cartão'!", TipoPessoaCadastro.AdministradoraCartao, HorizontalAlignment.Center),
                true);
        }

        public override void ProjectedAsViewModel()
        {
            if (_tef == null)
                return;

            Gerenciador.ComboBox.Posicionar(w => w.Descricao == _tef.Tipo.RetornarDescricao());

            // Reference and description travel as a pair and are written back together in
            // RetornarTef.
            AdministradoraCartao.Referencia = Dto.AdministradoraCartaoReferencia;
            AdministradoraCartao.DescricaoReferencia = Dto.AdministradoraCartaoDescricao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            (dto as MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ConfiguracaoDto)?.ConfiguracaoClient.SetarTef(RetornarTef());
        }

        private ConfiguracaoTef RetornarTef()
        {
            // The selected text has to match a TipoTef description exactly to parse back into the
            // enum.
            var tipo = Gerenciador.ComboBox.ItemSelecionado.Descricao.RetornarValorPelaDescription<TipoTef>();

            return ConfiguracaoTef.Criar()
                                  .ComTipo(tipo)
                                  .ComAdministradoraCartaoReferencia(AdministradoraCartao.Referencia)
                                  .ComAdministradoraCartaoDescricao(AdministradoraCartao.DescricaoReferencia);
        }
    }
}
