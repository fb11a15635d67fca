/*
 * Accumulates every field that any kind of referenced document may need, through fluent setters
 * returning the same instance, and in Criar picks one facade by the chosen
 * TipoMovimentacaoReferenciada. Each branch reads only its own fields, so values set for another
 * kind are ignored. Série, modelo and chave de acesso pass through HelperString.LimparEspacos when
 * set; CNPJ and CPF are stored raw and cleaned by the facades that use them.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class NFrefItemFacadeFactory
    {
        private string _cnpj;
        private string _serie;
        private int _numero;
        private string _modelo;
        private int _anoMes;
        private int _codigUf;
        private int _numeroCoo;
        private int _numeroEcf;
        private string _cpf;
        private string _ie;
        private string _chaveAcesso;
        private TipoMovimentacaoReferenciada _tipoMovimentacaoReferenciada;
        private bool _chaveAcessoSigilosa;

        public NFrefItemFacadeFactory SetarCnpj(string cnpj)
        {
            _cnpj = cnpj;
            return this;
        }

        public NFrefItemFacadeFactory SetarSerie(string serie)
        {
            _serie = HelperString.LimparEspacos(serie);
            return this;
        }

        public NFrefItemFacadeFactory SetarNumero(int numero)
        {
            _numero = numero;
            return this;
        }

        public NFrefItemFacadeFactory SetarModelo(string modelo)
        {
            _modelo = HelperString.LimparEspacos(modelo);
            return this;
        }

        public NFrefItemFacadeFactory SetarCodigoUf(int codigUf)
        {
            _codigUf = codigUf;
            return this;
        }

        public NFrefItemFacadeFactory SetarAnoMes(int anoMes)
        {
            _anoMes = anoMes;
            return this;
        }

        public NFrefItemFacadeFactory SetarNumeroCoo(int numeroCoo)
        {
            _numeroCoo = numeroCoo;
            return this;
        }

        public NFrefItemFacadeFactory SetarNumeroEcf(int numeroEcf)
        {
            _numeroEcf = numeroEcf;
            return this;
        }

        public NFrefItemFacadeFactory SetarCpf(string cpf)
        {
            _cpf = cpf;
            return this;
        }

        public NFrefItemFacadeFactory SetarIe(string ie)
        {
            // The test runs on the raw value, ignoring case: "ISENTO" is kept as text after
            // LimparEspacos, while any other value, including the word with spaces around it, also
            // goes through HelperString.ApenasNumeros.
            _ie = ie.ToLower().Equals("isento") ? HelperString.LimparEspacos(ie) : HelperString.ApenasNumeros(HelperString.LimparEspacos(ie));
            return this;
        }

        public NFrefItemFacadeFactory SetarChaveAcesso(string chaveAcesso)
        {
            _chaveAcesso = HelperString.LimparEspacos(chaveAcesso);
            return this;
        }

        public NFrefItemFacadeFactory SetarChaveAcessoSigilosa(bool chaveAcessoSigilosa)
        {
            _chaveAcessoSigilosa = chaveAcessoSigilosa;
            return this;
        }

        public NFrefItemFacadeFactory SetarTipoDocumentoReferenciado(TipoMovimentacaoReferenciada tipoMovimentacaoReferenciada)
        {
            _tipoMovimentacaoReferenciada = tipoMovimentacaoReferenciada;
            return this;
        }

        public INFrefItemFacade Criar()
        {
            // CETA gives an NF-e key reference, NFP a produtor rural note and ECF a cupom fiscal;
            // any other value falls to the default and builds a refNF note from CNPJ, série,
            // número, modelo, UF and ano-mês.
            switch (_tipoMovimentacaoReferenciada)
            {
                case TipoMovimentacaoReferenciada.CETA:
                    return new NFrefNFeFacade(_chaveAcesso, _chaveAcessoSigilosa);
                case TipoMovimentacaoReferenciada.NFP:
                    // Both CNPJ and CPF are passed; the produtor rural facade keeps only one of
                    // them.
                    return new NFrefProdutoRuralFacade(_cnpj, _cpf, _ie, _numero, _modelo, _serie, _codigUf,_anoMes);
                case TipoMovimentacaoReferenciada.ECF:
                    return new NFrefCupomFiscalFacade(_modelo, _numeroCoo, _numeroEcf);
                default:
                    return new NFrefNotaFiscalFacade(_cnpj, _serie, _numero, _modelo, _codigUf, _anoMes);
            }
        }
    }
}
