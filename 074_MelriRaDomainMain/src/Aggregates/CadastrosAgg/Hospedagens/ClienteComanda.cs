/*
 * Holds one client's details for a comanda: a person's reference, name, document, type, adult
 * flag, the integer Comanda, a phone sequence, and the Genero, Raca, Deficiencia,
 * OpcoesDeficiencia and Pais objects. The full constructor fills every property, and the
 * parameterless one leaves them at defaults. All properties are virtual, so a subclass can
 * override them. Only Nacionalidade has a protected setter, so outside code can give it a value
 * only through the constructor.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Generos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Racas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Deficiencias;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.OpcoesDeficiencias;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens
{
    public class ClienteComanda
    {
         /// <summary>
         /// Each argument is stored as given, with no null or range checks. So null strings or
         /// objects stay null, and Comanda may be zero or negative.
         /// </summary>
         public ClienteComanda(string pessoaReferencia,
                                    string pessoaNome,
                                    string pessoaDocumento,
                                    bool adulto,
                                    int comanda,
                                    IEnumerable<string> telefone,
                                    string tipoPessoa,
                                    Genero genero,
                                    Raca raca,
                                    Deficiencia deficiencia,
                                    OpcoesDeficiencia opcaoDeficiencia,
                                    Pais nacionalidade)
         {
             PessoaReferencia = pessoaReferencia;
             PessoaNome = pessoaNome;
             PessoaDocumento = pessoaDocumento;
             Adulto = adulto;
             Comanda = comanda;
             // Only the reference is stored. If the caller passes a mutable collection and changes
             // it later, those changes show through Telefone.
             Telefone = telefone;
             TipoPessoa = tipoPessoa;
             Genero = genero;
             Raca = raca;
             Deficiencia = deficiencia;
             OpcaoDeficiencia = opcaoDeficiencia;
             Nacionalidade = nacionalidade;
         }

         public virtual string PessoaReferencia { get; set; }
         public virtual string PessoaNome { get; set; }
         public virtual string PessoaDocumento { get; set; }
         public virtual string TipoPessoa { get; set; }
         public virtual Genero Genero { get; set; }
         public virtual Raca Raca { get; set; }
         public virtual Deficiencia Deficiencia { get; set; }
         public virtual OpcoesDeficiencia OpcaoDeficiencia { get; set; }
         public virtual Pais Nacionalidade { get; protected set; }
         public virtual IEnumerable<string> Telefone { get; set; }
         public virtual bool Adulto { get; set; }
         public virtual int Comanda { get; set; }

         /// <summary>
         /// Leaves strings and objects null, Adulto false and Comanda 0. Once built this way,
         /// Nacionalidade can be set only from a subclass.
         /// </summary>
         public ClienteComanda()
         { }
    }
}
