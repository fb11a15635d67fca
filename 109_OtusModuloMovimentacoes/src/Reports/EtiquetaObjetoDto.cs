/*
 * Mutable carrier for one object label: a long number, issue and forecast dates, and strings for
 * priority, customer, address, phone, issuer and object text; nothing is validated.
 */
using System;

namespace Otus.Modulo.Movimentacoes.Reports
{
    public class EtiquetaObjetoDto
    {
        public long Numero { get; set; }
        public DateTime DataEmissao { get; set; }
        public DateTime DataPrevisao { get; set; }
        public string Prioridade { get; set; }
        public string Cliente { get; set; }
        public string Endereco { get; set; }
        public string Telefone { get; set; }
        public string Emitente { get; set; }
        public string DescricaoObjeto { get; set; }
        public string DadosObjeto { get; set; }
    }
}
