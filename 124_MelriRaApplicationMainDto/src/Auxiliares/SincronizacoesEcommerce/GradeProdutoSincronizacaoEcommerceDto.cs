/*
 * Describes one product grid column for e-commerce synchronization. It groups the column's
 * references, description and order with raw image data, strings listed for image removal, and the
 * GradeLinhaProdutoSincronizacaoEcommerceDto rows nested beneath it. Every string and collection
 * property starts empty and throws ArgumentNullException on null, so an unset list reads as an
 * empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce
{
    public class GradeProdutoSincronizacaoEcommerceDto
    {
        public bool Ativo { get; set; }


        private string gradeColunaReferencia = string.Empty;
        public string GradeColunaReferencia
        {
            get => gradeColunaReferencia;
            set => gradeColunaReferencia = value ?? throw new ArgumentNullException(nameof(value));
        }


        private string descricao = string.Empty;
        public string Descricao
        {
            get => descricao;
            set => descricao = value ?? throw new ArgumentNullException(nameof(value));
        }


        private string produtoEmpresaReferencia = string.Empty;
        public string ProdutoEmpresaReferencia
        {
            get => produtoEmpresaReferencia;
            set => produtoEmpresaReferencia = value ?? throw new ArgumentNullException(nameof(value));
        }


        public int Ordem { get; set; }


        /// <summary>
        /// Each element holds one image as a raw byte array; the default is an empty sequence
        /// rather than null.
        /// </summary>
        private IEnumerable<byte[]> imagens = Enumerable.Empty<byte[]>();
        public IEnumerable<byte[]> Imagens
        {
            get => imagens;
            set => imagens = value ?? throw new ArgumentNullException(nameof(value));
        }


        /// <summary>
        /// These strings are kept apart from the byte arrays in Imagens and also default to empty.
        /// </summary>
        private IEnumerable<string> imagensExcluir = Enumerable.Empty<string>();
        public IEnumerable<string> ImagensExcluir
        {
            get => imagensExcluir;
            set => imagensExcluir = value ?? throw new ArgumentNullException(nameof(value));
        }


        /// <summary>
        /// The setter keeps the enumerable it is given without copying it, so a lazy query assigned
        /// here is re-evaluated on each enumeration.
        /// </summary>
        private IEnumerable<GradeLinhaProdutoSincronizacaoEcommerceDto> linhas = Enumerable.Empty<GradeLinhaProdutoSincronizacaoEcommerceDto>();
        public IEnumerable<GradeLinhaProdutoSincronizacaoEcommerceDto> Linhas
        {
            get => linhas;
            set => linhas = value ?? throw new ArgumentNullException(nameof(value));
        }
    }
}
