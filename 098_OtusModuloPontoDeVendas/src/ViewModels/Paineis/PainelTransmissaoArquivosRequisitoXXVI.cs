/*
 * Lets the operator choose how Requisito XXVI files are transmitted: on-line ("A") or as a
 * remittance for manual delivery ("M"). The constructor builds the two options once and puts them
 * in a combo box. F2 reads the selected value and acts on it; either way it navigates back. Load
 * and UnLoad do nothing, so the options stay fixed for the life of the panel.
 */
using System.IO;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelTransmissaoArquivosRequisitoXXVI : PainelInteracao<PainelTransmissaoArquivosRequisitoXXVI>
    {
        private readonly IPafEcfService _pafEcfService;
        /// <summary>
        /// The same instance given to the combo box, kept so F2 can read the operator's selection.
        /// </summary>
        private readonly Lista<IItemInteracao> _opcoes;

        public PainelTransmissaoArquivosRequisitoXXVI()
        {
        }

        public PainelTransmissaoArquivosRequisitoXXVI(IPafEcfService pafEcfService, Seletor<IPainel> seletor)
            : base(seletor)
        {
            _pafEcfService = pafEcfService;

            var webservice =
                ItemInteracaoBase<ItemInteracaoTexto, string>.Criar().ComDescricao("Automaticamente - on-line")
                    .ComValor("A")
                    .Build();
            var remessa =
                ItemInteracaoBase<ItemInteracaoTexto, string>.Criar()
                    .ComDescricao("Gerar remessa para entrega manual")
                    .ComValor("M")
                    .Build();

            _opcoes = new Lista<IItemInteracao>();
            _opcoes.Adicionar(webservice, remessa);
            Campos
                .Add(ItemInteracaoBase<ItemInteracaoComboBoxFocusable, Lista<IItemInteracao>>.Criar()
                    .ComDescricao("Tipo")
                    .ComValor(_opcoes)
                    .Build());
        }

        public override string Titulo => "Transmitir arquivos Requisito XXVI";

        protected override void F2Method()
        {
            // Reads the selected option's value, "A" or "M".
            var opcaoSelecionada = _opcoes.ItemSelecionado.To<ItemInteracaoTexto>().Valor;

            if (opcaoSelecionada.Equals("A"))
            {
                // The on-line option generates no files. It shows that there is no webservice and
                // returns.
                DialogoFactory.MostrarDialogoConfirma("Não há webservice disponível.", horizontalAlignment: System.Windows.HorizontalAlignment.Center);
                Seletor.Voltar();
                return;
            }
            // Every value other than "A" generates the remittance files.
            _pafEcfService.GerarArquivosRemessaRegistrosPafEcf();
            Seletor.Voltar();
        }

        /// <summary>
        /// Creates the directory, with any missing parents, when it does not exist.
        /// </summary>
        private void VerificarDiretorio(string diretorio)
        {
            if (!Directory.Exists(diretorio))
            {
                Directory.CreateDirectory(diretorio);
            }
        }

        /// <summary>
        /// The fields are built in the constructor, so there is nothing to reload here.
        /// </summary>
        public override void Load()
        {
            return;
        }

        public override void UnLoad()
        {
            return;
        }

        /// <summary>
        /// Going back is always allowed from this panel.
        /// </summary>
        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
        }
    }
}
