/*
 * Promotion with a description, an active flag, a validity window from DataVigenciaInicial to
 * DataVigenciaFinal, and its PromocaoItem lines. Nothing here checks that the start comes before
 * the end.
 */
using System;
using System.Collections.Generic;

namespace TalriBex.ServiceG5.Objects.Promocoes
{
    public class Promocao
    {
        public int Id { get; set; }

        public bool Ativo { get; set; }

        public string Descricao { get; set; }

        public DateTime DataVigenciaInicial { get; set; }

        public DateTime DataVigenciaFinal { get; set; }

        public IEnumerable<PromocaoItem> PromocaoItens { get; set; }
    }
}
