/*
 * Creates a Registro0000 from the chosen company's CpfCnpj and adds it to the file held by the
 * shared ArquivoDominioBuilder instance. Callers start with Criar, pick the company with
 * ComEmitente, then call CriarRegistro0000 on the builder that ComEmitente returns.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Registro0000Impl = MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes.Registro0000;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public partial class Registro0000Builder
    {
        private Registro0000Builder()
        {
            InitializeFileds();
        }

        private Registro0000Builder(Pessoa empresa)
        {
            InitializeFileds();
            Empresa = empresa;
        }

        protected virtual Registro0000Builder Build()
        {
            return new Registro0000Builder(this.Empresa);
        }

        public static Registro0000Builder Criar()
        {
            return new Registro0000Builder();
        }

        public virtual Registro0000Builder ComEmitente(Pessoa empresa)
        {
            this.Empresa = empresa;
            // Build returns a fresh builder that carries only Empresa over, so callers must keep
            // using the returned object.
            return this.Build();
        }

        public virtual Pessoa Empresa { get; protected set; }

        public virtual void CriarRegistro0000()
        {
            // Needs Empresa set through ComEmitente beforehand.
            var registro0000 = Registro0000Impl.Criar().ComInscricaoEmpresa(HelperString.RemoveCaracteresAlfanumerico(this.Empresa.CpfCnpj));

            // The record goes into the single shared file instance, so every call adds to that
            // same file.
            ArquivoDominioBuilder.GetInstance().GetArquivo().ComRegistro0000(registro0000);
        }

    }
}
