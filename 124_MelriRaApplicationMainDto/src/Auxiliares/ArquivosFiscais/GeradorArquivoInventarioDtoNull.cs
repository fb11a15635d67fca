using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Inventario.Types;
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    public class GeradorArquivoInventarioDtoNull : GeradorArquivoInventarioDto
    {
        public virtual string Id => string.Empty;
        public virtual DateTime Data => DateTime.MinValue;
        public virtual bool GerarEstoqueZeradoOuNegativo => false;
        public virtual TiposTributacaoInventario TiposTributacao => TiposTributacaoInventario.Todos;
        public virtual ValorEscriturarInventario ValorEscriturar => ValorEscriturarInventario.Custo;
        /// <summary>
        /// Unlike the other flags here, this one is fixed to true.
        /// </summary>
        public virtual bool MostrarSomenteProdutosAtivos => true;
        public virtual Modelo Modelo => Modelo.P7;
        /// <summary>
        /// Block-bodied getters that return zero, equivalent to the expression-bodied ones above.
        /// </summary>
        public virtual int CodigoEmpresaSistemaContabilidade { get => 0; }
        public virtual int NumeroLivro { get => 0; }
        public virtual int NumeroFolha { get => 0; }
        public virtual bool ImprimirTipoItem => false;
    }
}
