/*
 * Builds the Registro1010 observation entries for one NotaFiscal and returns them to the caller
 * instead of writing them to the shared archive. Use Criar, then ComNotaFiscal, then
 * CriarRegistro1010 on the returned builder.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro1010Builder
    {
        private Registro1010Builder()
        {

        }

        private Registro1010Builder(NotaFiscal notafiscal)
        {
            this.NotaFiscal = notafiscal;
        }

        protected virtual Registro1010Builder Build()
        {
            return new Registro1010Builder(this.NotaFiscal);
        }
        
        /// <summary>
        /// Este método inicia a criação da classe
        /// </summary>
        public static Registro1010Builder Criar()
        {
            return new Registro1010Builder();
        }

        public virtual Registro1010Builder ComNotaFiscal(NotaFiscal notafiscal)
        {
            this.NotaFiscal = notafiscal;
            return this.Build();
        }

        public virtual NotaFiscal NotaFiscal { get; protected set; }

        /// <summary>
        /// The order is fixed: the note's own Observacao comes first with InteresseFisco false,
        /// then ObservacaoInteresseFisco with InteresseFisco true. For example, Observacao "A" and
        /// ObservacaoInteresseFisco "B" give (false, "A") then (true, "B"), and both null or empty
        /// give an empty list.
        /// </summary>
        public virtual IEnumerable<Registro1010> CriarRegistro1010()
        {
            var registros1010 = new List<Registro1010>();
            // NotaFiscal must be set before this call, and a null or empty Observacao adds
            // nothing.
            if (!string.IsNullOrEmpty(NotaFiscal.Observacao))
            {
                registros1010.Add(Registro1010.Criar()
                    .ComInteresseFisco(false)
                    .ComDescricao(NotaFiscal.Observacao));
            }
            NotaFiscal.ToDo<DocumentoFiscalEletronico>(dfe =>
            {
                var observacaoInteresseFisco = dfe.ObservacaoInteresseFisco;

                if (string.IsNullOrEmpty(observacaoInteresseFisco)) return;
                registros1010.Add(Registro1010.Criar()
                    .ComInteresseFisco(true)
                    .ComDescricao(observacaoInteresseFisco));
            });

            return registros1010;
        }
    }
}
