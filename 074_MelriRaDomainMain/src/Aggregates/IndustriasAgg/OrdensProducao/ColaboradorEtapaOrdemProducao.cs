/*
 * Holds one collaborator's name, person reference and a time split into hour, minute and second
 * for a production order step. An instance starts empty through Criar and is filled by chaining
 * the Com methods. Each Com method writes its value onto the current instance and then returns a
 * new copy built from all five fields, so both the caller's object and the returned one carry the
 * change.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao
{
  public class ColaboradorEtapaOrdemProducao
  {
    private ColaboradorEtapaOrdemProducao()
    {
      this.VincularConversoes();
    }

    public virtual string PessoaNome { get; protected set; }
    public virtual ObjectId PessoaReferencia { get; protected set; }
    /// <summary>
    /// Nothing here limits Hora, Minuto or Segundo to clock ranges, so any int is stored as given.
    /// </summary>
    public virtual int Hora { get; protected set; }
    public virtual int Minuto { get; protected set; }
    public virtual int Segundo { get; protected set; }

    public static ColaboradorEtapaOrdemProducao Criar()
    {
      return new ColaboradorEtapaOrdemProducao();
    }

    private ColaboradorEtapaOrdemProducao(string pessoaNome,
                                          ObjectId pessoaReferencia,
                                          int hora,
                                          int minuto,
                                          int segundo)
    {
      this.VincularConversoes();

      this.PessoaNome = pessoaNome;
      this.PessoaReferencia = pessoaReferencia;
      this.Hora = hora;
      this.Minuto = minuto;
      this.Segundo = segundo;
    }

    /// <summary>
    /// The copy goes through the full private constructor, which runs VincularConversoes the same
    /// way the empty constructor does.
    /// </summary>
    private ColaboradorEtapaOrdemProducao Copiar()
    {
      return new ColaboradorEtapaOrdemProducao(this.PessoaNome,
                                               this.PessoaReferencia,
                                               this.Hora,
                                               this.Minuto,
                                               this.Segundo);
    }

    public virtual ColaboradorEtapaOrdemProducao ComPessoaNome(string pessoaNome)
    {
      this.PessoaNome = pessoaNome;
      return this.Copiar();
    }

    /// <summary>
    /// The incoming text is turned into an ObjectId by HelperObjectId.TryParseReferencia before it
    /// is stored.
    /// </summary>
    public virtual ColaboradorEtapaOrdemProducao ComPessoaReferencia(string pessoaReferencia)
    {
      this.PessoaReferencia = HelperObjectId.TryParseReferencia(pessoaReferencia);
      return this.Copiar();
    }

    public virtual ColaboradorEtapaOrdemProducao ComHora(int hora)
    {
      this.Hora = hora;
      return this.Copiar();
    }

    public virtual ColaboradorEtapaOrdemProducao ComMinuto(int minuto)
    {
      this.Minuto = minuto;
      return this.Copiar();
    }

    public virtual ColaboradorEtapaOrdemProducao ComSegundo(int segundo)
    {
      this.Segundo = segundo;
      return this.Copiar();
    }
  }
}
