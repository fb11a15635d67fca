/*
 * Supplies the optional export-declaration records 85 and 86 to the shared Sintegra file. It keeps
 * a deferred source of declarations and a switch set through ComRegistro85e86. Build returns at
 * once unless the switch is on; otherwise it pulls the declarations and generates both records for
 * each one. Because the source runs only inside Build, no declarations are loaded when the records
 * are disabled.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Classes;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra
{
    public class ArquivoSintegraBuilderDeclaracoesExportacao
    {
        /// <summary>
        /// Called only inside Build, once for each Build call that has the switch on.
        /// </summary>
        private readonly Func<IEnumerable<DeclaracaoExportacao>> _obterDeclaracoesExportacao;
        private bool _gerarRegistro85e86;

        public ArquivoSintegraBuilderDeclaracoesExportacao(Func<IEnumerable<DeclaracaoExportacao>> obterDeclaracoesExportacao)
        {
            _obterDeclaracoesExportacao = obterDeclaracoesExportacao;
        }

        public virtual bool GerarRegistro85e86
        {
            get { return _gerarRegistro85e86; }
            private set { _gerarRegistro85e86 = value; }
        }

        public static ArquivoSintegraBuilderDeclaracoesExportacao Init(
            Func<IEnumerable<DeclaracaoExportacao>> obterDeclaracoesExportacao)
        {
            return new ArquivoSintegraBuilderDeclaracoesExportacao(obterDeclaracoesExportacao);
        }

        public virtual ArquivoSintegraBuilderDeclaracoesExportacao ComRegistro85e86(bool gerarRegistro85e86)
        {
            GerarRegistro85e86 = gerarRegistro85e86;
            return this;
        }

        public virtual void Build(SintegraDefault sintegra)
        {
            // The flag starts false, so without ComRegistro85e86(true) nothing is written and the
            // source is never called.
            if (!GerarRegistro85e86) return;

            Parallel.ForEach(_obterDeclaracoesExportacao(), declaracaoExportacao =>
                ArquivoSintegraRegistro85e86.GerarRegistro85e86(declaracaoExportacao, sintegra));
        }
    }
}
