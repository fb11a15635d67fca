/*
 * Collects the data for one product line of a fiscal document through chained Setar calls and
 * hands all of it to ProdBaseFacade in Criar. Each setter stores a single value and returns the
 * same builder, so the calls can come in any order, and anything never set reaches the constructor
 * as null or zero. Most text setters pass the value through HelperString.LimparEspacos first,
 * while numbers and nested facades are kept as given. The builder is never reset, so calling Criar
 * again, or reusing the builder for another product, carries over every earlier value.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ProdFacadeFactory
    {
        /// <summary>
        /// The fields hold values exactly as the setters left them until Criar reads them, and
        /// nothing here validates them.
        /// </summary>
        private string _codigo;
        private string _codigoBarra;
        private string _descricao;
        private string _nCM;
        private int _CFOP;
        private string _unidadeMedida;
        private decimal _quantidade;
        private decimal _preco;
        private decimal _total;
        private string _codigoBarraDaUnidadeTributavel;
        private string _unidadeMedidaDaUnidadeTributavel;
        private decimal _quantidadeDaUnidadeTributavel;
        private decimal _precoDaUnidadeTributavel;
        private decimal _frete;
        private decimal _seguro;
        private decimal _desconto;
        private decimal _outrasDespesas;
        /// <summary>
        /// _compoeTotalDaNota is a plain int stored as passed, and the builder puts no limit on its
        /// range.
        /// </summary>
        private int _compoeTotalDaNota;
        private string _numeroFCI;
        private string _itemPedidoDeCompra;
        private string _numeroPedidoDeCompra;
        /// <summary>
        /// The nested facades are stored by reference and are neither copied nor checked, so a null
        /// simply reaches ProdBaseFacade as null.
        /// </summary>
        private IDiFacade _diFacade;
        private ICombFacade _combBaseFacade;
        private IMedFacade _medBaseFacade;
        private string _CEST;
        /// <summary>
        /// The caller's IEnumerable is stored itself, not a copy, so later changes to that
        /// collection are seen by anything that enumerates it after Criar.
        /// </summary>
        private IEnumerable<IDetExportFacede> _detExportFacade;
        private IRastroFacade _rastroFacade;
        private string _indicadorEscalaRelevante;
        private string _cnpjFabricante;
        private string _codigoBeneficioFiscal;
        private int _excecaoFiscal;
        private IgCredFacade _gCredBaseFacade;

        public ProdFacadeFactory SetarCodigo(string codigo)
        {
            _codigo = HelperString.LimparEspacos(codigo);
            return this;
        }

        public ProdFacadeFactory SetarCodigoBarra(string codigoBarra)
        {
            _codigoBarra = HelperString.LimparEspacos(codigoBarra);
            return this;
        }

        public ProdFacadeFactory SetarDescricao(string descricao)
        {
            _descricao = HelperString.LimparEspacos(descricao);
            return this;
        }

        public ProdFacadeFactory SetarNcm(string ncm)
        {
            _nCM = HelperString.LimparEspacos(ncm);
            return this;
        }

        public ProdFacadeFactory SetarCfop(int cfop)
        {
            _CFOP = cfop;
            return this;
        }

        public ProdFacadeFactory SetarUnidadeMedida(string unidadeMedida)
        {
            _unidadeMedida = HelperString.LimparEspacos(unidadeMedida);
            return this;
        }

        /// <summary>
        /// Quantities, prices and the money values below are kept exactly as passed, with no
        /// rounding or sign check here.
        /// </summary>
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

        public ProdFacadeFactory SetarCodigoBarraDaUnidadeTributavel(string codigoBarraDaUnidadeTributavel)
        {
            _codigoBarraDaUnidadeTributavel = HelperString.LimparEspacos(codigoBarraDaUnidadeTributavel);
            return this;
        }

        public ProdFacadeFactory SetarUnidadeMedidaDaUnidadeTributavel(string unidadeMedidaDaUnidadeTributavel)
        {
            _unidadeMedidaDaUnidadeTributavel = HelperString.LimparEspacos(unidadeMedidaDaUnidadeTributavel);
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

        public ProdFacadeFactory SetarCompoeTotalDaNota(int compoeTotalDaNota)
        {
            _compoeTotalDaNota = compoeTotalDaNota;
            return this;
        }

        /// <summary>
        /// The NFCI number is stored in _numeroFCI, which Criar passes on in the FCI position.
        /// </summary>
        public ProdFacadeFactory SetarNumeroNfci(string numeroNfci)
        {
            _numeroFCI = HelperString.LimparEspacos(numeroNfci);
            return this;
        }

        public ProdFacadeFactory SetarItemPedidoDeCompra(string itemPedidoDeCompra)
        {
            _itemPedidoDeCompra = HelperString.LimparEspacos(itemPedidoDeCompra);
            return this;
        }

        public ProdFacadeFactory SetarNumeroPedidoDeCompra(string numeroPedidoDeCompra)
        {
            _numeroPedidoDeCompra = HelperString.LimparEspacos(numeroPedidoDeCompra);
            return this;
        }

        public ProdFacadeFactory SetarDI(IDiFacade diFacade)
        {
            _diFacade = diFacade;
            return this;
        }

        public ProdFacadeFactory SetarComb(ICombFacade comb)
        {
            _combBaseFacade = comb;
            return this;
        }

        public ProdFacadeFactory SetarDetExportacao(IEnumerable<IDetExportFacede> detExport)
        {
            _detExportFacade = detExport;
            return this;
        }

        public ProdFacadeFactory SetarRastro(IRastroFacade rastroFacade)
        {
            _rastroFacade = rastroFacade;
            return this;
        }

        public ProdFacadeFactory SetarMed(IMedFacade med)
        {
            _medBaseFacade = med;
            return this;
        }

        /// <summary>
        /// A null, empty or whitespace argument keeps the previous CEST instead of clearing it, so
        /// SetarCEST("1234567") followed by SetarCEST(" ") still holds the first value. Only a
        /// non-blank value replaces it, after LimparEspacos.
        /// </summary>
        public ProdFacadeFactory SetarCEST(string cEST)
        {
            _CEST = string.IsNullOrWhiteSpace(cEST) ? _CEST : HelperString.LimparEspacos(cEST);
            return this;
        }

        public ProdFacadeFactory SetarIndicadorEscalaRelevante(string indicadorEscalaRelevante)
        {
            _indicadorEscalaRelevante = HelperString.LimparEspacos(indicadorEscalaRelevante);
            return this;
        }

        public ProdFacadeFactory SetarCNPJFabricante(string cnpjFabricante)
        {
            _cnpjFabricante = HelperString.LimparEspacos(cnpjFabricante);
            return this;
        }

        public ProdFacadeFactory SetarCodigoBeneficioFiscal(string codigoBeneficioFiscal)
        {
            // Any value containing "sem" or "benef" anywhere, ignoring case, is replaced by the
            // fixed text "SEM CBENEF", so "Sem beneficio" and "BENEF" both become it. The test
            // runs on the raw argument, before LimparEspacos.
            if (codigoBeneficioFiscal?.ToLower().Contains("sem") == true || codigoBeneficioFiscal?.ToLower().Contains("benef") == true)
            {
                _codigoBeneficioFiscal = "SEM CBENEF";
            }
            else
            {
                // Other values go through LimparEspacos and are upper-cased, so "ab123" is stored
                // as "AB123". A null stays null instead of failing on ToUpper.
                _codigoBeneficioFiscal = codigoBeneficioFiscal != null ? HelperString.LimparEspacos(codigoBeneficioFiscal).ToUpper() : null;
            }
            return this;
        }

        public ProdFacadeFactory SetarExcecaoFiscal(int excecaoFiscal)
        {
            _excecaoFiscal = excecaoFiscal;
            return this;
        }

        public ProdFacadeFactory SetarGCred(IgCredFacade gCred)
        {
            _gCredBaseFacade = gCred;
            return this;
        }

        /// <summary>
        /// The arguments are positional, so their order must follow ProdBaseFacade's constructor
        /// rather than the field order. Here rastro comes before med, and gCred, detExport and
        /// excecaoFiscal come last. Swapping two arguments of the same type would still compile and
        /// put the values in the wrong places.
        /// </summary>
        public IProdFacade Criar()
        {
            return new ProdBaseFacade(
                _codigo,
                _codigoBarra,
                _descricao,
                _nCM,
                _CFOP,
                _unidadeMedida,
                _quantidade,
                _preco,
                _total,
                _codigoBarraDaUnidadeTributavel,
                _unidadeMedidaDaUnidadeTributavel,
                _quantidadeDaUnidadeTributavel,
                _precoDaUnidadeTributavel,
                _frete,
                _seguro,
                _desconto,
                _outrasDespesas,
                _compoeTotalDaNota,
                _numeroFCI,
                _itemPedidoDeCompra,
                _numeroPedidoDeCompra,
                _diFacade,
                _combBaseFacade,
                _rastroFacade,
                _medBaseFacade,
                _CEST,
                _indicadorEscalaRelevante,
                _cnpjFabricante,
                _codigoBeneficioFiscal,
                _gCredBaseFacade,
                _detExportFacade,
                _excecaoFiscal);
        }
    }
}
