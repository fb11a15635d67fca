/*
 * Maps an import declaration (DI) and its addition entries (adi) from the electronic invoice model
 * into read-only objects. ItemDeclaracaoImportacao copies each DI field in its constructor, casts
 * the transport and intermediary codes to framework enums, and builds one ItemAdicao for each
 * entry in di.adi, so no value changes after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes.Importacoes
{
    /// <summary>
    /// One addition of an import declaration, with number, sequence, manufacturer code and discount
    /// copied once from an adi entry and never checked.
    /// </summary>
    public class ItemAdicao
    {
        public ItemAdicao(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes
            .NotaFiscal.GruposNFe.I01.adi adi)
        {
            Numero = adi.nAdicao;
            Sequencia = adi.nSeqAdic;
            CodigoFabricante = adi.cFabricante;
            ValorDesconto = adi.vDescDI;
        }

        public int Numero { get; }
        public int Sequencia { get; }
        public string CodigoFabricante { get; }
        public decimal ValorDesconto { get; }
    }
    
    public class ItemDeclaracaoImportacao
    {
        public ItemDeclaracaoImportacao(DI di)
        {
            Numero = di.nDI;
            Data = di.dDI;
            LocalDesembaraco = di.xLocDesemb;
            SiglaUf = di.UFDesemb;
            CnpjUfEncomendante = di.CNPJ;
            SiglaUfEncomendante = di.UFTerceiro;
            DataDesembaraco = di.dDesemb;
            // These are plain enum casts, so a code with no matching member is kept as an
            // undefined enum value rather than rejected.
            TipoViaTransporte = (TipoViaTransporte) di.tpViaTransp;
            TipoIntermedio = (TipoIntermedio) di.tpIntermedio;
            CodigoExportador = di.cExportador;
            // ToList builds every addition here, at construction time; a null di.adi makes Select
            // throw ArgumentNullException.
            Adicoes = di.adi.Select(adi => new ItemAdicao(adi)).ToList();
        }

        public string Numero { get; }
        public DateTime Data { get; }
        public string LocalDesembaraco { get; }
        public string SiglaUf { get; }
        public string CnpjUfEncomendante { get; }
        public string SiglaUfEncomendante { get; }
        public DateTime DataDesembaraco { get; }
        public TipoViaTransporte TipoViaTransporte { get; }
        public TipoIntermedio TipoIntermedio { get; }
        public string CodigoExportador { get; }
        public IEnumerable<ItemAdicao> Adicoes { get; }
    }
}
