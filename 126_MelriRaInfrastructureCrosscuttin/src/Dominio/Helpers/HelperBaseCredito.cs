namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Helpers
{
    public static class HelperBaseCredito
    {
        /// <summary>
        /// Maps an item type to a credit-base code. Production inputs go to 02, resale goods to 01
        /// and other expenses to 03.
        /// </summary>
        public static string ObterCodigoBaseCredito(int tipoItem)
        {
            // Tipos possiveis de Item
            // 0 – Mercadoria para Revenda;
            // 1 – Matéria-Prima;
            // 2 – Embalagem;
            // 3 – Produto em Processo;
            // 4 – Produto Acabado;
            // 5 – Subproduto;
            // 6 – Produto Intermediário;
            // 7 – Material de Uso e Consumo;
            // 9 – Outras Despesas;
            // 10 – Outros insumos.
            // 8 – Custo de Produção. INATIVO

            switch (tipoItem)
            {
                case 1:  // 1 – Matéria-Prima;
                case 2:  // 2 – Embalagem;
                case 3:  // 3 – Produto em Processo;
                case 6:  // 6 – Produto Intermediário;
                case 7:  // 7 – Material de Uso e Consumo;
                case 10: // 10 – Outros insumos.
                    {
                        return "02"; //Bem de Uso e Consumo 
                    }
                case 0:  // 0 – Mercadoria para Revenda;
                case 4:  // 4 – Produto Acabado;
                case 5:  // 5 – Subproduto;
                    {
                        return "01"; //Bem de Revenda 
                    }
                case 9: // 9 – Outras Despesas;
                    {
                        return "03"; //Serviços
                    }
                // This covers type 8 (inactive) and any unlisted or negative type, which all get
                // 13.
                default:
                    {
                        return "13"; //Demais Operações com Direito a Crédito.
                    }

            }
        }
    }
}
