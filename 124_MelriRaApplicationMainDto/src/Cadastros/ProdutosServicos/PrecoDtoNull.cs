using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class PrecoDtoNull : PrecoDto
    {
        public override PrecoBaseDto Venda
        {
            // Each read builds a new PrecoBaseDtoNull, so two reads never return the same instance
            // and reference comparison between them is false.
            get { return new PrecoBaseDtoNull(); }
        }
        
        public override PrecoBaseDto Custo
        {
            get { return new PrecoBaseDtoNull(); }
        }
        
        public override IEnumerable<ItemTabelaPrecoProdutoServicoDto> ItensTabelaPreco
        {
            // The sequence is declared over the Null item type, and IEnumerable covariance lets it
            // stand in for the base item type; enumerating it yields nothing.
            get { return Enumerable.Empty<ItemTabelaPrecoProdutoServicoDtoNull>(); }
        }
        
        public override long ProdutoServicoReferencia
        {
            get { return 0; }
        }

        public override long EmpresaReferencia
        {
            get { return 0; }
        }

        public override decimal PrecoVendaVigente
        {
            get { return 0; }
        }
        
        public override string IsPrecoVendaPromocional
        {
            get { return string.Empty; }
        }
        
        public override bool PossuiTabelasPreco
        {
            get { return false; }
        }

        public override string Id
        {
            get { return string.Empty; }
        }

        public override DateTime DataInclusao
        {
            get { return DateTime.MinValue; }
        }
    }
}
