/*
 * Collects every record of a Fortes Fiscal export on one object and turns them into a list of text
 * lines. Callers start with Criar, attach the header and the record collections through the ComXxx
 * methods, and then call Salvar. Each ComXxx sets its property on this same instance and returns
 * it for chaining. Salvar creates the trailer record and walks the object's public properties by
 * reflection, appending one line to ConteudoArquivo for each IRegistro it finds, including records
 * nested inside other records. The _linhas counter is shared across that walk, so the trailer can
 * carry how many lines had been written when it was reached.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using Interfaces;
    using Types;
    using Classes.CuponsFiscais;
    using Classes.CuponsFiscaisEletronicos;
    using Classes.DesmontagensMercadorias;
    using Classes.EntradasServicos;
    using Classes.RegistrosInformacaoExportacao;
    using Classes.NotasFiscaisEnergiaEletrica;
    using Classes.NotasFiscaisGasCanalizado;
    using Classes.NotasFiscaisAguaCanalizada;
    using Classes.MovimentosDiariosCombustivel;
    using Classes.ResumosMovimentoDiario;
    using Classes.ConhecimentosTransporte;
    using Classes.NotasFiscaisServicoComunicacao;
    using Classes.NotasFiscaisServicoTransporte;
    using Classes.NotasFiscaisTelecomunicacao;
    using Classes.ItensProduzidos;
    using Classes.SaidasServicos;
    using Classes.NotasFiscaisVendaConsumidor;
    using Classes.NotasFiscaisMercadoria;

    public class ArquivoFortesFiscal
    {
        /// <summary>
        /// Running count of lines appended by Arquivar. It starts at zero and is never reset, so a
        /// second Salvar on the same instance keeps counting from the previous total and appends to
        /// the same ConteudoArquivo.
        /// </summary>
        int _linhas;
        /// <summary>
        /// Private, so instances come only from Criar. The list is created here because Arquivar
        /// adds to it without checking for null.
        /// </summary>
        private ArquivoFortesFiscal() { ConteudoArquivo = new List<string>(); }

        public Cab Cab { get; protected set; }
        public IEnumerable<Par> Par { get; protected set; }
        public IEnumerable<Grp> Grp { get; protected set; }
        public IEnumerable<Und> Und { get; protected set; }
        public IEnumerable<Nop> Nop { get; protected set; }
        public IEnumerable<Cdf> Cdf { get; protected set; }
        public IEnumerable<Pro> Pro { get; protected set; }
        public IEnumerable<Esi> Esi { get; protected set; }
        public IEnumerable<Dss> Dss { get; protected set; }
        public IEnumerable<Nfm> Nfm { get; protected set; }
        public IEnumerable<Nvc> Nvc { get; protected set; }
        public IEnumerable<Mre> Mre { get; protected set; }
        public IEnumerable<Cfc> Cfc { get; protected set; }
        public IEnumerable<Cpe> Cpe { get; protected set; }
        public IEnumerable<Rmd> Rmd { get; protected set; }
        public IEnumerable<Ctc> Ctc { get; protected set; }
        public IEnumerable<Ntc> Ntc { get; protected set; }
        public IEnumerable<Nsc> Nsc { get; protected set; }
        public IEnumerable<Nst> Nst { get; protected set; }
        public IEnumerable<Cee> Cee { get; protected set; }
        public IEnumerable<Cgc> Cgc { get; protected set; }
        public IEnumerable<Cfa> Cfa { get; protected set; }
        public IEnumerable<Iiv> Iiv { get; protected set; }
        public IEnumerable<Mdc> Mdc { get; protected set; }
        public IEnumerable<Rex> Rex { get; protected set; }
        public IEnumerable<Occ> Occ { get; protected set; }
        public IEnumerable<Ecp> Ecp { get; protected set; }
        public IEnumerable<Omi> Omi { get; protected set; }
        public IEnumerable<Ipr> Ipr { get; protected set; }
        public IEnumerable<Dmo> Dmo { get; protected set; }
        /// <summary>
        /// Trailer record. No ComXxx method sets it; Salvar replaces it with a fresh Tra.Criar() on
        /// every call.
        /// </summary>
        public Tra Tra { get; protected set; }
        /// <summary>
        /// Output lines, in the order VarrerObjeto reaches the records. The walk also enumerates
        /// this list, but its items are strings rather than IRegistro, so nothing is added to it
        /// while it is being iterated.
        /// </summary>
        public IList<string> ConteudoArquivo { get; set; }

        public static ArquivoFortesFiscal Criar()
        { return new ArquivoFortesFiscal(); }

        #region Criação de registros

        /// <summary>
        /// Each ComXxx stores the reference as given and returns this, so a later call for the same
        /// kind replaces the earlier value instead of adding to it. Passing null leaves the
        /// property null, and the walk then skips it.
        /// </summary>
        public ArquivoFortesFiscal ComCab(Cab cab)
        {
            Cab = cab;

            return this;
        }

        public ArquivoFortesFiscal ComPar(IEnumerable<Par> par)
        {
            Par = par;

            return this;
        }

        public ArquivoFortesFiscal ComGrp(IEnumerable<Grp> grp)
        {
            Grp = grp;

            return this;
        }

        public ArquivoFortesFiscal ComUnd(IEnumerable<Und> und)
        {
            Und = und;

            return this;
        }

        public ArquivoFortesFiscal ComNop(IEnumerable<Nop> nop)
        {
            Nop = nop;

            return this;
        }

        public ArquivoFortesFiscal ComCdf(IEnumerable<Cdf> cdf)
        {
            Cdf = cdf;

            return this;
        }

        public ArquivoFortesFiscal ComPro(IEnumerable<Pro> pro)
        {
            Pro = pro;

            return this;
        }

        public ArquivoFortesFiscal ComEsi(IEnumerable<Esi> esi)
        {
            Esi = esi;

            return this;
        }

        public ArquivoFortesFiscal ComDss(IEnumerable<Dss> dss)
        {
            Dss = dss;

            return this;
        }

        public ArquivoFortesFiscal ComNfm(IEnumerable<Nfm> nfm)
        {
            Nfm = nfm;

            return this;
        }

        public ArquivoFortesFiscal ComNvc(IEnumerable<Nvc> nvc)
        {
            Nvc = nvc;

            return this;
        }

        public ArquivoFortesFiscal ComMre(IEnumerable<Mre> mre)
        {
            Mre = mre;

            return this;
        }

        public ArquivoFortesFiscal ComCfc(IEnumerable<Cfc> cfc)
        {
            Cfc = cfc;

            return this;
        }

        public ArquivoFortesFiscal ComCpe(IEnumerable<Cpe> cpe)
        {
            Cpe = cpe;

            return this;
        }

        public ArquivoFortesFiscal ComRmd(IEnumerable<Rmd> rmd)
        {
            Rmd = rmd;

            return this;
        }

        public ArquivoFortesFiscal ComCtc(IEnumerable<Ctc> ctc)
        {
            Ctc = ctc;

            return this;
        }

        public ArquivoFortesFiscal ComNtc(IEnumerable<Ntc> ntc)
        {
            Ntc = ntc;

            return this;
        }

        public ArquivoFortesFiscal ComNsc(IEnumerable<Nsc> nsc)
        {
            Nsc = nsc;

            return this;
        }

        public ArquivoFortesFiscal ComNst(IEnumerable<Nst> nst)
        {
            Nst = nst;

            return this;
        }

        public ArquivoFortesFiscal ComCee(IEnumerable<Cee> cee)
        {
            Cee = cee;

            return this;
        }

        public ArquivoFortesFiscal ComCgc(IEnumerable<Cgc> cgc)
        {
            Cgc = cgc;

            return this;
        }

        public ArquivoFortesFiscal ComCfa(IEnumerable<Cfa> cfa)
        {
            Cfa = cfa;

            return this;
        }

        public ArquivoFortesFiscal ComIiv(IEnumerable<Iiv> iiv)
        {
            Iiv = iiv;

            return this;
        }

        public ArquivoFortesFiscal ComMdc(IEnumerable<Mdc> mdc)
        {
            Mdc = mdc;

            return this;
        }

        public ArquivoFortesFiscal ComRex(IEnumerable<Rex> rex)
        {
            Rex = rex;

            return this;
        }

        public ArquivoFortesFiscal ComOcc(IEnumerable<Occ> occ)
        {
            Occ = occ;

            return this;
        }

        public ArquivoFortesFiscal ComEcp(IEnumerable<Ecp> ecp)
        {
            Ecp = ecp;

            return this;
        }

        public ArquivoFortesFiscal ComOmi(IEnumerable<Omi> omi)
        {
            Omi = omi;

            return this;
        }

        public ArquivoFortesFiscal ComIpr(IEnumerable<Ipr> ipr)
        {
            Ipr = ipr;

            return this;
        }

        public ArquivoFortesFiscal ComDmo(IEnumerable<Dmo> dmo)
        {
            Dmo = dmo;

            return this;
        }

        #endregion

        /// <summary>
        /// Call this after all ComXxx calls, because it reads the properties only once, at this
        /// moment.
        /// </summary>
        public ArquivoFortesFiscal Salvar()
        {
            // The trailer is created before the walk so that VarrerObjeto finds it as a property
            // and archives it like any other record.
            Tra = Tra.Criar();

            // Lines come out in the order reflection returns the properties, and each record's
            // nested records follow directly after it.
            VarrerObjeto(this);

            return this;
        }

        /// <summary>
        /// Depth-first walk over the public properties of value. A single IRegistro is written and
        /// then searched for its own records. Any other IEnumerable is iterated, and each IRegistro
        /// item in it is written and searched the same way. Null values and non-record items, such
        /// as the characters of a string property, are skipped.
        /// </summary>
        public void VarrerObjeto(object value)
        {
            foreach (var tipo in value.GetType().GetProperties())
            {
                // The value is read through reflection at this point of the walk, so it is
                // whatever the property returns now, including computed values.
                object registro = tipo.GetValue(value, null);
                

                var resgistroUnico = registro as IRegistro;
                if (resgistroUnico != null)
                {
                    // Writing the parent before recursing puts its line ahead of the lines of the
                    // records it contains.
                    Arquivar(resgistroUnico);
                    VarrerObjeto(resgistroUnico);
                }

                // This test is separate from the IRegistro test, so a record that is also
                // enumerable gets its own line and then the lines of its items.
                var registroColecao = registro as IEnumerable;
                if (registroColecao != null)
                {
                    foreach (var reg in registroColecao)
                    {
                        var registroItem = reg as IRegistro;
                        if (registroItem != null)
                        {
                            Arquivar(registroItem);
                            VarrerObjeto(reg);
                        }
                    }
                }
            }
        }

        public void Arquivar(IRegistro registro)
        {
            _linhas++;

            registro.ToDo<Tra>(tra => tra.QuantidadeLinhas = _linhas);

            // ObterLinha is called at this point, so changing a record after Salvar does not
            // change the line already stored.
            ConteudoArquivo.Add(registro.ObterLinha());
        }
    }
}
