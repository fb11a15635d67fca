/*
 * Fluent builder that gathers every product value and the optional sub-group facades, then passes
 * them all to ProdBaseFacade in one constructor call. Each Setar method stores one value and
 * returns this, so calls chain in any order and the last call wins. AdicionarExportacao appends
 * instead. Unset numbers stay 0 and unset strings and facades stay null until Criar.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.Enumeradores;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.K01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.L01;
using med = MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.K01.med;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ProdFacadeFactory
    {
        /// <summary>
        /// Strings are stored exactly as given; all text processing happens in ProdBaseFacade.
        /// </summary>
        private string _codigo;
        private string _descricao;
        private string _NCM;
        private int _CFOP;
        private decimal _preco;
        private decimal _total;
        private string _codigoDeBarra;
        private string _codigoBarraDaUnidadeTributavel;
        private string _unidadeMedidaDaUnidadeTributavel;
        /// <summary>
        /// The taxable-unit values are kept apart from the commercial ones, and nothing copies one
        /// set into the other. Leaving them unset sends 0 or null for the taxable unit even when
        /// the commercial fields are filled.
        /// </summary>
        private decimal _quantidadeDaUnidadeTributavel;
        private decimal _precoDaUnidadeTributavel;
        private decimal _desconto;
        private decimal _outrasDespesas;
        private string _unidadeMedida;
        private decimal _quantidade;
        private decimal _frete;
        private decimal _seguro;
        private string _CEST;

        /// <summary>
        /// Sub-group facades are optional, and those left null leave their groups null in Prod. The
        /// exception is med, which still becomes a one-element list holding null.
        /// </summary>
        private IDiFacade _diFacade;
        private ICombFacade _combFacade;
        private IRastroFacade _rastroFacade;
        private IMedFacade _medFacade;
        /// <summary>
        /// The only collection here. It is created once, appended to by AdicionarExportacao and
        /// never cleared, so calling Criar twice passes the same list with every export added so
        /// far.
        /// </summary>
        private readonly IList<IDetExportFacede> _detExportFacedes = new List<IDetExportFacede>();

        /// <summary>
        /// Holds the integer value of ProdCompoeTotalDaNotaEnum and is 0 when
        /// SetarCompoeTotalDaNota is never called.
        /// </summary>
        private int _compoeTotalDaNota;
        private string _numeroFCI;
        private string _itemPedidoDeCompra;
        private string _numeroPedidoDeCompra;

        private string _indicadorEscalaRelevante;
        private string _cnpjFabricante;
        private string _codigoBeneficioFiscal;
        private IgCredFacade _gCredFacade;
        /// <summary>
        /// When unset, EXTIPI receives 0.
        /// </summary>
        private int _excecaoFiscal;

        public ProdFacadeFactory SetarCodigo(string codigo)
        {
            _codigo = codigo;

            return this;
        }

        public ProdFacadeFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;

            return this;
        }

        /// <summary>
        /// Stored raw. ProdBaseFacade derives the NCM field from ApenasNumeros applied to this
        /// value.
        /// </summary>
        public ProdFacadeFactory SetarNCM(string NCM)
        {
            _NCM = NCM;

            return this;
        }

        public ProdFacadeFactory SetarCFOP(int CFOP)
        {
            _CFOP = CFOP;

            return this;
        }

        public ProdFacadeFactory SetarUnidadeMedida(string unidMedida)
        {
            _unidadeMedida = unidMedida;

            return this;
        }

        public ProdFacadeFactory SetarQuantidade(decimal quantidade)
        {
            _quantidade = quantidade;

            return this;
        }

        public ProdFacadeFactory SetarPreco(decimal preco)
        {
            _preco = preco;

            return this;
        }

        public ProdFacadeFactory SetarTotal(decimal total)
        {
            _total = total;

            return this;
        }

        /// <summary>
        /// Goes to cEAN after LimparEspacos and CopiarTexto(0, 14) in ProdBaseFacade.
        /// </summary>
        public ProdFacadeFactory SetarCodigoDeBarra(string codigoDeBarra)
        {
            _codigoDeBarra = codigoDeBarra;

            return this;
        }

        public ProdFacadeFactory SetarCodigoBarraDaUnidadeTributavel(string codigoBarraDaUnidadeTributavel)
        {
            _codigoBarraDaUnidadeTributavel = codigoBarraDaUnidadeTributavel;

            return this;
        }

        public ProdFacadeFactory SetarUnidadeMedidaDaUnidadeTributavel(string unidadeMedidaDaUnidadeTributavel)
        {
            _unidadeMedidaDaUnidadeTributavel = unidadeMedidaDaUnidadeTributavel;

            return this;
        }

        public ProdFacadeFactory SetarQuantidadeDaUnidadeTributavel(decimal quantidadeDaUnidadeTributavel)
        {
            _quantidadeDaUnidadeTributavel = quantidadeDaUnidadeTributavel;

            return this;
        }

        public ProdFacadeFactory SetarPrecoDaUnidadeTributavel(decimal precoDaUnidadeTributavel)
        {
            _precoDaUnidadeTributavel = precoDaUnidadeTributavel;

            return this;
        }

        public ProdFacadeFactory SetarFrete(decimal frete)
        {
            _frete = frete;

            return this;
        }

        public ProdFacadeFactory SetarSeguro(decimal seguro)
        {
            _seguro = seguro;
            return this;
        }

        public ProdFacadeFactory SetarDesconto(decimal desconto)
        {
            _desconto = desconto;

            return this;
        }

        public ProdFacadeFactory SetarOutrasDespesas(decimal outrasDespesas)
        {
            _outrasDespesas = outrasDespesas;

            return this;
        }

        /// <summary>
        /// Converts the enum to its underlying int at set time, so ProdBaseFacade receives only the
        /// number for indTot.
        /// </summary>
        public ProdFacadeFactory SetarCompoeTotalDaNota(ProdCompoeTotalDaNotaEnum compoeTotalDaNotaEnum)
        {
            _compoeTotalDaNota = (int)compoeTotalDaNotaEnum;

            return this;
        }

        public ProdFacadeFactory SetarNumeroFCI(string numeroFCI)
        {
            _numeroFCI = numeroFCI;

            return this;
        }

        public ProdFacadeFactory SetarItemPedidoDeCompra(string itemPedidoDeCompra)
        {
            _itemPedidoDeCompra = itemPedidoDeCompra;

            return this;
        }

        public ProdFacadeFactory SetarNumeroPedidoDeCompra(string numeroPedidoDeCompra)
        {
            _numeroPedidoDeCompra = numeroPedidoDeCompra;

            return this;
        }

        /// <summary>
        /// ProdBaseFacade applies LimparEspacos and then CopiarTexto(0, 7) to this value.
        /// </summary>
        public ProdFacadeFactory SetarCEST(string CEST)
        {
            _CEST = CEST;

            return this;
        }

        /// <summary>
        /// Keeps one facade, which must yield the whole DI list; a second call replaces the first
        /// facade rather than adding to it.
        /// </summary>
        public ProdFacadeFactory SetarDiFacadeList(IDiFacade diFacade)
        {
            _diFacade = diFacade;

            return this;
        }

        public ProdFacadeFactory SetarCombFacade(ICombFacade combFacade)
        {
            _combFacade = combFacade;

            return this;
        }

        public ProdFacadeFactory SetarRastroFacade(IRastroFacade rastroFacade)
        {
            _rastroFacade = rastroFacade;

            return this;
        }

        public ProdFacadeFactory SetarMedFacade(IMedFacade medFacade)
        {
            _medFacade = medFacade;

            return this;
        }

        /// <summary>
        /// Unlike the Setar methods, this appends, so two calls add two export entries. A null
        /// argument is added too, and ProdBaseFacade then throws when it calls Obter on it.
        /// </summary>
        public ProdFacadeFactory AdicionarExportacao(IDetExportFacede detExport)
        {
            _detExportFacedes.Add(detExport);

            return this;
        }

        /// <summary>
        /// Passed unchanged to indEscala, as SetarCnpjFabricante passes its value unchanged to
        /// CNPJFab.
        /// </summary>
        public ProdFacadeFactory SetarIndicadorEscalaRelevante(string indicadorEscalaRelevante)
        {
            _indicadorEscalaRelevante = indicadorEscalaRelevante;

            return this;
        }

        public ProdFacadeFactory SetarCnpjFabricante(string cnpjFabricante)
        {
            _cnpjFabricante = cnpjFabricante;

            return this;
        }

        /// <summary>
        /// Only LimparEspacos is applied to this value in ProdBaseFacade, with no CopiarTexto.
        /// </summary>
        public ProdFacadeFactory SetarCodigoBeneficioFiscal(string codigoBeneficioFiscal)
        {
            _codigoBeneficioFiscal = codigoBeneficioFiscal;

            return this;
        }

        public ProdFacadeFactory SetarGCred(IgCredFacade gCredFacade)
        {
            _gCredFacade = gCredFacade;

            return this;
        }

        public ProdFacadeFactory SetarExcecaoFiscal(int excecaoFiscal)
        {
            _excecaoFiscal = excecaoFiscal;
            return this;
        }

        /// <summary>
        /// The argument order must match ProdBaseFacade's constructor. _codigoDeBarra comes second,
        /// right after _codigo; _CEST comes after the four sub-facades; and _detExportFacedes is
        /// next to last, ahead of _excecaoFiscal. Many neighbouring parameters share a type, so a
        /// swap would still compile.
        /// </summary>
        public IProdFacade Criar()
        {
            return new ProdBaseFacade(_codigo, _codigoDeBarra, _descricao, _NCM, _CFOP, _unidadeMedida,
                                      _quantidade, _preco, _total, _codigoBarraDaUnidadeTributavel, _unidadeMedidaDaUnidadeTributavel, _quantidadeDaUnidadeTributavel,
                                      _precoDaUnidadeTributavel, _frete, _seguro, _desconto, _outrasDespesas, _compoeTotalDaNota, _numeroFCI, _itemPedidoDeCompra, _numeroPedidoDeCompra,
                                      _diFacade, _combFacade, _rastroFacade, _medFacade, _CEST, _indicadorEscalaRelevante, _cnpjFabricante, _codigoBeneficioFiscal, _gCredFacade, _detExportFacedes, _excecaoFiscal);
        }
    }
}
