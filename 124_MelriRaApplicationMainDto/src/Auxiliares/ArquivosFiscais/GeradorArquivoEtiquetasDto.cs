/*
 * Holds the options for producing an electronic shelf-label file: label brand, price table,
 * department and an EAN-only filter. The Null subclass fixes all four values.
 */
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    [KnownType(typeof(GeradorArquivoEtiquetasDtoNull))]
    public class GeradorArquivoEtiquetasDto
    {
        /// <summary>
        /// No initializer, so it begins at the enum's zero value; the Null subclass instead returns
        /// ChineseCom.
        /// </summary>
        public virtual EtiquetaEletronica Marca { get; set; }
        public virtual TabelaPrecoDto TabelaPreco { get; set; } = new TabelaPrecoDtoNull();
        public virtual Departamento Departamento { get; set; }
        public virtual bool SomenteComEan { get; set; }
    }

    public class GeradorArquivoEtiquetasDtoNull : GeradorArquivoEtiquetasDto
    {
        public override EtiquetaEletronica Marca { get => EtiquetaEletronica.ChineseCom; }
        public override TabelaPrecoDto TabelaPreco { get => new TabelaPrecoDtoNull(); }
        public override Departamento Departamento { get => Departamento.Todos; }
        /// <summary>
        /// Fixed false, so the Null instance never limits output to items with an EAN.
        /// </summary>
        public override bool SomenteComEan { get => false; }
    }
}
