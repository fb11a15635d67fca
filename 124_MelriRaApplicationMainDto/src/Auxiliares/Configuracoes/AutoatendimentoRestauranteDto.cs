/*
 * Holds the restaurant self-service settings as typed wrapper objects, each exposed through a
 * property that only reads or replaces its backing field. The NullGuard attribute with these flags
 * has the library add null checks on arguments, return values and both public and non-public
 * properties, so assigning null to any property is rejected at run time. Every backing field
 * starts as the matching ...Null subclass instance, so a new object never returns null from a
 * getter and callers can read any setting without first checking whether it was filled.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    [NullGuard(ValidationFlags.Arguments | ValidationFlags.NonPublic | ValidationFlags.Properties
                            | ValidationFlags.Returns | ValidationFlags.NonPublicProperties | ValidationFlags.PublicProperties)]
    public class AutoatendimentoRestauranteDto
    {
        /// <summary>
        /// Seeded with the null-object subclass rather than null, which also keeps the getter's
        /// NullGuard return check from failing before any value is assigned.
        /// </summary>
        private TextoDto _nomeImagemTelaInicial = new TextoDtoNull();
        private ByteDto _imagemTelaInicial = new ByteDtoNull();
        private TextoDto _textoTelaInicial = new TextoDtoNull();
        private TextoDto _textoTelaInicialAutoatendimento = new TextoDtoNull();
        /// <summary>
        /// The ComboBoxDto, ListaDto, InteiroDto and SelecaoDto fields follow the same rule as the
        /// text and boolean ones; field initializers run per object, so two instances of this class
        /// never share their initial objects.
        /// </summary>
        private ComboBoxDto _tipoFinalizacaoAutoatendimentoBalanca = new ComboBoxDtoNull();
        private ListaDto _listaProdutosImpressaoComanda = new ListaDtoNull();
        private ListaDto _listaProdutos = new ListaDtoNull();
        private InteiroDto _tempoMedioAtendimento = new InteiroDtoNull();
        private BoleanoDto _imprimirNotificacoesAutoatendimentoMobile = new  BoleanoDtoNull();
        private BoleanoDto _naoDescontarTaraProduto = new BoleanoDtoNull();
        private BoleanoDto _naoImprimirCasoPesoMenorTara = new BoleanoDtoNull();
        private BoleanoDto _imprimirComprovanteComanda = new BoleanoDtoNull();
        private BoleanoDto _gerarNumeracaoComandaAutoatendimentoAutomaticamente = new BoleanoDtoNull();
        private SelecaoDto _sequenciaComandaAutoatendimento = new SelecaoDtoNull();
        private BoleanoDto _solicitarQuantidadeItemUnidade = new BoleanoDtoNull();
        private BoleanoDto _interfaceAmpliadaAutoatendimento = new BoleanoDtoNull();

        /// <summary>
        /// Each property passes straight through to its field with no conversion or validation
        /// beyond the added null check; setting a value swaps the whole wrapper object instead of
        /// changing the one already held.
        /// </summary>
        public TextoDto NomeImagemTelaInicial
        {
            get => _nomeImagemTelaInicial;
            set => _nomeImagemTelaInicial = value;
        
        }

        public ByteDto ImagemTelaInicial
        {
            get => _imagemTelaInicial;
            set => _imagemTelaInicial = value;

        }

        public TextoDto TextoTelaInicial
        {
            get => _textoTelaInicial;
            set => _textoTelaInicial = value;

        }

        public TextoDto TextoTelaInicialAutoatendimento
        {
            get => _textoTelaInicialAutoatendimento;
            set => _textoTelaInicialAutoatendimento = value;

        }

        public ComboBoxDto TipoFinalizacaoAutoatendimentoBalanca
        {
            get => _tipoFinalizacaoAutoatendimentoBalanca;
            set => _tipoFinalizacaoAutoatendimentoBalanca = value;

        }

        public ListaDto ListaProdutosImpressaoComanda
        {
            get => _listaProdutosImpressaoComanda;
            set => _listaProdutosImpressaoComanda = value;

        }

        public ListaDto ListaProdutos
        {
            get => _listaProdutos;
            set => _listaProdutos = value;

        }

        public InteiroDto TempoMedioAtendimento
        {
            get => _tempoMedioAtendimento;
            set => _tempoMedioAtendimento = value;
        
        }

        public BoleanoDto ImprimirNotificacoesAutoatendimentoMobile
        {
            get => _imprimirNotificacoesAutoatendimentoMobile;
            set => _imprimirNotificacoesAutoatendimentoMobile = value;

        }

        /// <summary>
        /// NaoDescontarTaraProduto and NaoImprimirCasoPesoMenorTara are stored independently, and
        /// nothing here ties one to the other, so any dependency between them is left to the code
        /// that reads them.
        /// </summary>
        public BoleanoDto NaoDescontarTaraProduto
        {
            get => _naoDescontarTaraProduto;
            set => _naoDescontarTaraProduto = value;

        }

        public BoleanoDto NaoImprimirCasoPesoMenorTara
        {
            get => _naoImprimirCasoPesoMenorTara;
            set => _naoImprimirCasoPesoMenorTara = value;

        }

        public BoleanoDto ImprimirComprovanteComanda
        {
            get => _imprimirComprovanteComanda;
            set => _imprimirComprovanteComanda = value;

        }

        public BoleanoDto GerarNumeracaoComandaAutoatendimentoAutomaticamente
        {
            get => _gerarNumeracaoComandaAutoatendimentoAutomaticamente;
            set => _gerarNumeracaoComandaAutoatendimentoAutomaticamente = value;

        }

        /// <summary>
        /// This SelecaoDto is kept apart from the
        /// GerarNumeracaoComandaAutoatendimentoAutomaticamente flag; this class does not check the
        /// two against each other.
        /// </summary>
        public SelecaoDto SequenciaComandaAutoatendimento
        {
            get => _sequenciaComandaAutoatendimento;
            set => _sequenciaComandaAutoatendimento = value;

        }

        public BoleanoDto SolicitarQuantidadeItemUnidade
        {
            get => _solicitarQuantidadeItemUnidade;
            set => _solicitarQuantidadeItemUnidade = value;

        }

        public BoleanoDto InterfaceAmpliadaAutoatendimento
        {
            get => _interfaceAmpliadaAutoatendimento;
            set => _interfaceAmpliadaAutoatendimento = value;

        }
    }
}
