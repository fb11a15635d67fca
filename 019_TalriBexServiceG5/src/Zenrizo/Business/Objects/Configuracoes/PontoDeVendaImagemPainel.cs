/*
 * Point-of-sale panel image stored as raw bytes, with initial and final validity dates.
 */
using System;

namespace Zenrizo.Business.Objects.Configuracoes
{
    public class PontoDeVendaImagemPainel
    {
        public virtual int Id { get; set; }

        public virtual DateTime DataVigenciaInicial { get; set; }

        public virtual DateTime DataVigenciaFinal { get; set; }

        public virtual byte[] Imagem { get; set; }
    }
}
