/*
 * Collects the twenty settings of one label field through chained setter calls and turns them into
 * a CampoEtiqueta when Criar is called. Each Setar method writes one private field and returns the
 * same instance, so calls can come in any order and be repeated, with the last value kept. Criar
 * reads every field at that moment and passes them positionally to the CampoEtiqueta constructor.
 * The factory keeps its state afterwards, so values set for one field carry over to the next if
 * the same instance is reused.
 */
using MongoDB.Bson;
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Etiquetas
{
    public class CampoEtiquetaFactory
    {
        /// <summary>
        /// Each field keeps its type default unless the matching setter is called: 0 for the
        /// numeric fields, false for the flags, and null for the strings and the image array. For
        /// example, the gôndola description field in EtiquetaConfiguracaoCadastroInicial never sets
        /// a position, so it is created at PosicaoX 0 and PosicaoY 0.
        /// </summary>
        private Int32 _codigoCampo;
        private String _fonte;
        private Decimal _tamanhoFonte;
        private String _cor;
        private Boolean _negrito;
        private Boolean _quebraLinha;
        private Int32 _angulo;
        private Decimal _largura;
        private Decimal _altura;
        private Decimal _posicaoX;
        private Decimal _posicaoY;
        private Int32 _codigoAlinhamento;
        private String _padraoCodigoBarra;
        private Int32 _casasDecimais;
        private String _texto;
        /// <summary>
        /// Holds the array reference passed to SetarImagem, so changes the caller makes to that
        /// array before Criar are seen here.
        /// </summary>
        private Byte[] _imagem;
        /// <summary>
        /// Opacity is a Single, unlike the decimal size and position fields, so its setter takes a
        /// float.
        /// </summary>
        private Single _opacidade;
        private String _orientacaoCodigoBarras;
        private String _formatoDataHora;
        private Boolean _naoMostrarTextoBarras;

    /// <summary>
    /// The code is stored as a plain int; callers cast an enum value, as the initial registration
    /// does with CampoEtiquetaConfiguracao.DescricaoProduto.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiquetaFactory SetarCodigoCampo( Int32 codigoCampo)
        {
            this._codigoCampo = codigoCampo;
            return this;
        }
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiquetaFactory SetarFonte( String fonte)
        {
            this._fonte = fonte;
            return this;
        }
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiquetaFactory SetarTamanhoFonte( Decimal tamanhoFonte)
        {
            this._tamanhoFonte = tamanhoFonte;
            return this;
        }
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiquetaFactory SetarCor( String cor)
        {
            this._cor = cor;
            return this;
        }
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiquetaFactory SetarNegrito( Boolean negrito)
        {
            this._negrito = negrito;
            return this;
        }
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiquetaFactory SetarQuebraLinha( Boolean quebraLinha)
        {
            this._quebraLinha = quebraLinha;
            return this;
        }
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiquetaFactory SetarAngulo( Int32 angulo)
        {
            this._angulo = angulo;
            return this;
        }
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiquetaFactory SetarLargura( Decimal largura)
        {
            this._largura = largura;
            return this;
        }
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiquetaFactory SetarAltura( Decimal altura)
        {
            this._altura = altura;
            return this;
        }
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiquetaFactory SetarPosicaoX( Decimal posicaoX)
        {
            this._posicaoX = posicaoX;
            return this;
        }
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiquetaFactory SetarPosicaoY( Decimal posicaoY)
        {
            this._posicaoY = posicaoY;
            return this;
        }
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiquetaFactory SetarCodigoAlinhamento( Int32 codigoAlinhamento)
        {
            this._codigoAlinhamento = codigoAlinhamento;
            return this;
        }
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiquetaFactory SetarPadraoCodigoBarra( String padraoCodigoBarra)
        {
            this._padraoCodigoBarra = padraoCodigoBarra;
            return this;
        }
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiquetaFactory SetarCasasDecimais( Int32 casasDecimais)
        {
            this._casasDecimais = casasDecimais;
            return this;
        }
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiquetaFactory SetarTexto( String texto)
        {
            this._texto = texto;
            return this;
        }
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiquetaFactory SetarImagem( Byte[] imagem)
        {
            this._imagem = imagem;
            return this;
        }
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiquetaFactory SetarOpacidade( Single opacidade)
        {
            this._opacidade = opacidade;
            return this;
        }
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiquetaFactory SetarOrientacaoCodigoBarras( String orientacaoCodigoBarras)
        {
            this._orientacaoCodigoBarras = orientacaoCodigoBarras;
            return this;
        }
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiquetaFactory SetarFormatoDataHora( String formatoDataHora)
        {
            this._formatoDataHora = formatoDataHora;
            return this;
        }
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiquetaFactory SetarNaoMostrarTextoBarras( Boolean naoMostrarTextoBarras)
        {
            this._naoMostrarTextoBarras = naoMostrarTextoBarras;
            return this;
        }

    /// <summary>
    /// The arguments are positional, and several share a type: five decimals and six strings. A
    /// swap of two same-typed arguments here, such as _largura and _altura, still compiles but
    /// hands each value to the other parameter. Calling Criar twice with no setter call in between
    /// gives two objects built from the same values.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CampoEtiqueta Criar()
        {
            return new CampoEtiqueta(this._codigoCampo, this._fonte, this._tamanhoFonte, this._cor, this._negrito, this._quebraLinha, this._angulo, this._largura, this._altura, this._posicaoX, this._posicaoY, this._codigoAlinhamento, this._padraoCodigoBarra, this._casasDecimais, this._texto, this._imagem, this._opacidade, this._orientacaoCodigoBarras, this._formatoDataHora, this._naoMostrarTextoBarras);
        }
    }
}
