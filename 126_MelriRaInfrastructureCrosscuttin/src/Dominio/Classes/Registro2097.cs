/*
 * Holds a type 2097 record of twenty-two scalar values, from Remetente through KmPercorridos, plus
 * a sequence of Registro2098 records. It uses the same chained builder as the other record
 * classes: Criar, then Com methods that each set a value and return a copy, then ObterLinha to
 * render the line. Only the scalar values reach the line. The Registro2098 sequence is carried
 * along for the caller to read.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro2097 : Interfaces.IRegistro
    {
        /// <summary>
        /// Private, so Criar is the only way in. A new record starts with null strings, zero
        /// numbers, DateTime.MinValue for DataTermino and a null Registro2098 sequence.
        /// </summary>
        private Registro2097()
        { }

        /// <summary>
        /// Receives every value by position, so Build must pass them in exactly this order. Several
        /// neighbouring parameters share a type, such as the eight leading strings and the five
        /// decimals from liquidofrete to outrosvalores. A swap among them would still compile and
        /// silently move values between fields.
        /// </summary>
        private Registro2097(string remetente, string destinatario, string consignatario, string redespacho, string placaveiculo,
            string ufplacaveiculo, string numerodespacho, string redespachante, int municipioorigem, int municipiodestino, decimal liquidofrete,
            decimal seccat, decimal despacho, decimal pedagio, decimal outrosvalores, decimal quantidade, string unidade,
            string renavamveiculo, string nomecondutor, string cpfcondutor, DateTime datatermino, decimal kmpercorridos, IEnumerable<Registro2098> registro2098)
        {
            Remetente = remetente;
            Destinatario = destinatario;
            Consignatario = consignatario;
            Redespacho = redespacho;
            PlacaVeiculo = placaveiculo;
            UfPlacaVeiculo = ufplacaveiculo;
            NumeroDespacho = numerodespacho;
            Redespachante = redespachante;
            MunicipioOrigem = municipioorigem;
            MunicipioDestino = municipiodestino;
            LiquidoFrete = liquidofrete;
            SecCat = seccat;
            Despacho = despacho;
            Pedagio = pedagio;
            OutrosValores = outrosvalores;
            Quantidade = quantidade;
            Unidade = unidade;
            RenavamVeiculo = renavamveiculo;
            NomeCondutor = nomecondutor;
            CpfCondutor = cpfcondutor;
            DataTermino = datatermino;
            KmPercorridos = kmpercorridos;
            Registro2098 = registro2098;
        }

        public string Tipo { get { return "2097"; } }
        public string Remetente { get; protected set; }
        public string Destinatario { get; protected set; }
        public string Consignatario { get; protected set; }
        public string Redespacho { get; protected set; }
        public string PlacaVeiculo { get; protected set; }
        public string UfPlacaVeiculo { get; protected set; }
        public string NumeroDespacho { get; protected set; }
        public string Redespachante { get; protected set; }
        public int MunicipioOrigem { get; protected set; }
        public int MunicipioDestino { get; protected set; }
        public decimal LiquidoFrete { get; protected set; }
        public decimal SecCat { get; protected set; }
        public decimal Despacho { get; protected set; }
        public decimal Pedagio { get; protected set; }
        public decimal OutrosValores { get; protected set; }
        public decimal Quantidade { get; protected set; }
        public string Unidade { get; protected set; }
        public string RenavamVeiculo { get; protected set; }
        public string NomeCondutor { get; protected set; }
        public string CpfCondutor { get; protected set; }
        public DateTime DataTermino { get; protected set; }
        public decimal KmPercorridos { get; protected set; }
        public IEnumerable<Registro2098> Registro2098 { get; protected set; }

        public static Registro2097 Criar()
        {
            return new Registro2097();
        }

        /// <summary>
        /// Copies all twenty-three current values into a new instance. The Registro2098 sequence is
        /// passed as the same reference, so the copy and the original share one collection object
        /// rather than holding separate lists.
        /// </summary>
        protected Registro2097 Build()
        {
            return new Registro2097(Remetente, Destinatario, Consignatario, Redespacho, PlacaVeiculo, UfPlacaVeiculo, NumeroDespacho,
                Redespachante, MunicipioOrigem, MunicipioDestino, LiquidoFrete, SecCat, Despacho, Pedagio, OutrosValores, Quantidade,
                Unidade, RenavamVeiculo, NomeCondutor, CpfCondutor, DataTermino, KmPercorridos, Registro2098);
        }

        /// <summary>
        /// Like every Com method here, it changes the instance it is called on before returning the
        /// copy, so a reference kept from an earlier step also sees the new value. Chaining from
        /// Criar, as in Criar().ComRemetente(a).ComDestinatario(b), leaves the final object holding
        /// both a and b.
        /// </summary>
        public Registro2097 ComRemetente(string remetente)
        {
            Remetente = remetente;
            return Build();
        }

        public Registro2097 ComDestinatario(string destinatario)
        {
            Destinatario = destinatario;
            return Build();
        }

        public Registro2097 ComConsignatario(string consignatario)
        {
            Consignatario = consignatario;
            return Build();
        }

        public Registro2097 ComRedespacho(string redespacho)
        {
            Redespacho = redespacho;
            return Build();
        }

        public Registro2097 ComPlacaVeiculo(string placaveiculo)
        {
            PlacaVeiculo = placaveiculo;
            return Build();
        }

        public Registro2097 ComUfPlacaVeiculo(string ufplacaveiculo)
        {
            UfPlacaVeiculo = ufplacaveiculo;
            return Build();
        }

        public Registro2097 ComNumeroDespacho(string numerodespacho)
        {
            NumeroDespacho = numerodespacho;
            return Build();
        }

        public Registro2097 ComRedespachante(string redespachante)
        {
            Redespachante = redespachante;
            return Build();
        }

        public Registro2097 ComMunicipioOrigem(int municipioorigem)
        {
            MunicipioOrigem = municipioorigem;
            return Build();
        }

        public Registro2097 ComMunicipioDestino(int municipiodestino)
        {
            MunicipioDestino = municipiodestino;
            return Build();
        }

        public Registro2097 ComLiquidoFrete(decimal liquidofrete)
        {
            LiquidoFrete = liquidofrete;
            return Build();
        }

        public Registro2097 ComSecCat(decimal seccat)
        {
            SecCat = seccat;
            return Build();
        }

        public Registro2097 ComDespacho(decimal despacho)
        {
            Despacho = despacho;
            return Build();
        }

        public Registro2097 ComPedagio(decimal pedagio)
        {
            Pedagio = pedagio;
            return Build();
        }

        public Registro2097 ComOutrosValores(decimal outrosvalores)
        {
            OutrosValores = outrosvalores;
            return Build();
        }

        public Registro2097 ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }

        public Registro2097 ComUnidade(string unidade)
        {
            Unidade = unidade;
            return Build();
        }

        public Registro2097 ComRenavamVeiculo(string renavamveiculo)
        {
            RenavamVeiculo = renavamveiculo;
            return Build();
        }

        public Registro2097 ComNomeCondutor(string nomecondutor)
        {
            NomeCondutor = nomecondutor;
            return Build();
        }

        public Registro2097 ComCpfCondutor(string cpfcondutor)
        {
            CpfCondutor = cpfcondutor;
            return Build();
        }

        public Registro2097 ComDataTermino(DateTime datatermino)
        {
            DataTermino = datatermino;
            return Build();
        }

        public Registro2097 ComKmPercorridos(decimal kmpercorridos)
        {
            KmPercorridos = kmpercorridos;
            return Build();
        }

        /// <summary>
        /// Stores the given sequence as it is, without copying, enumerating or checking it. A null
        /// argument therefore passes straight into the record, and later changes to a list the
        /// caller still holds show up here too.
        /// </summary>
        public Registro2097 ComRegistro2098(IEnumerable<Registro2098> registro2098)
        {
            Registro2098 = registro2098;
            return Build();
        }

        /// <summary>
        /// Writes the type code and the scalar fields in their declared order. Strings go through
        /// FormatarAlfanumerico, and the two municipality ints go through FormatarNumerico with no
        /// second argument. The money and quantity decimals and KmPercorridos are passed with 2,
        /// and DataTermino uses the dd/MM/yyyy pattern.
        /// </summary>
        public string ObterLinha()
        {
            string Linha = string.Empty;
            Linha += Formatos.FormatarAlfanumerico(Tipo);
            Linha += Formatos.FormatarAlfanumerico(Remetente);
            Linha += Formatos.FormatarAlfanumerico(Destinatario);
            Linha += Formatos.FormatarAlfanumerico(Consignatario);
            Linha += Formatos.FormatarAlfanumerico(Redespacho);
            Linha += Formatos.FormatarAlfanumerico(PlacaVeiculo);
            Linha += Formatos.FormatarAlfanumerico(UfPlacaVeiculo);
            Linha += Formatos.FormatarAlfanumerico(NumeroDespacho);
            Linha += Formatos.FormatarAlfanumerico(Redespachante);
            Linha += Formatos.FormatarNumerico(MunicipioOrigem);
            Linha += Formatos.FormatarNumerico(MunicipioDestino);
            Linha += Formatos.FormatarNumerico(LiquidoFrete, 2);
            Linha += Formatos.FormatarNumerico(SecCat, 2);
            Linha += Formatos.FormatarNumerico(Despacho, 2);
            Linha += Formatos.FormatarNumerico(Pedagio, 2);
            Linha += Formatos.FormatarNumerico(OutrosValores, 2);
            Linha += Formatos.FormatarNumerico(Quantidade, 2);
            // Unidade comes between Quantidade and RenavamVeiculo, not with the leading text
            // fields, so the output column order does not follow a grouping by type.
            Linha += Formatos.FormatarAlfanumerico(Unidade);
            Linha += Formatos.FormatarAlfanumerico(RenavamVeiculo);
            Linha += Formatos.FormatarAlfanumerico(NomeCondutor);
            Linha += Formatos.FormatarAlfanumerico(CpfCondutor);
            // An unset DataTermino reaches FormatarData as DateTime.MinValue, since nothing here
            // skips dates that were never set.
            Linha += Formatos.FormatarData(DataTermino, "dd/MM/yyyy");
            Linha += Formatos.FormatarNumerico(KmPercorridos, 2);
            // The Registro2098 sequence is not written into this line. Each child produces its own
            // line through its own ObterLinha.
            Linha += Formatos.Delimitador;

            return Linha;
        }
    }
}
