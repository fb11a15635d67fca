/*
 * Holds one grid row for e-commerce synchronization, with an active flag, reference, description,
 * decimal quantity and order; its string properties start empty and refuse null.
 */
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce
{
    public class GradeLinhaProdutoSincronizacaoEcommerceDto
    {
        public bool Ativo { get; set; }


        private string gradeLinhaReferencia = string.Empty;
        public string GradeLinhaReferencia
        {
            get => gradeLinhaReferencia;
            // A null value throws ArgumentNullException, so readers of this property never need a
            // null check.
            set => gradeLinhaReferencia = value ?? throw new ArgumentNullException(nameof(value));
        }


        private string descricao = string.Empty;
        public string Descricao
        {
            get => descricao;
            set => descricao = value ?? throw new ArgumentNullException(nameof(value));
        }

        public decimal Quantidade { get; set; }
        public int Ordem { get; set; }
    }
}
