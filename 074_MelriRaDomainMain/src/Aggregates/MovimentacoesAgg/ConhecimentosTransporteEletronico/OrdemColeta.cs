/*
 * Holds the eight values of a collection order: series, number, issue date, CNPJ, internal code,
 * IE, UF and phone. An instance can be made in one step through the public constructor. It can
 * also be made step by step: Criar gives an empty instance, chained Com calls fill it, and Build
 * copies the values into a new instance. Setters are protected, so outside code changes values
 * only through the Com methods.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
  public class OrdemColeta
  {
    #region Construtores
    /// <summary>
    /// Leaves every property at its default, so strings are null, Numero is zero and DataEmissao is
    /// DateTime.MinValue; outside code reaches it only through Criar.
    /// </summary>
    OrdemColeta()
    {
    }

    public OrdemColeta(
      string serie, 
      int numero, 
      DateTime dataEmissao,
      string cnpj,
      string codigoInterno,
      string ie,
      string uf,
      string telefone)
    {
      this.Serie = serie;
      this.Numero = numero;
      this.DataEmissao = dataEmissao;
      this.Cnpj = cnpj;
      this.CodigoInterno = codigoInterno;
      this.Ie = ie;
      this.Uf = uf;
      this.Telefone = telefone;
    }

    #endregion

    #region Propriedades

    public virtual string Serie { get; protected set; }
    public virtual int Numero { get; protected set; }
    public virtual DateTime DataEmissao { get; protected set; }
    public virtual string Cnpj { get; protected set; }
    public virtual string CodigoInterno { get; protected set; }
    public virtual string Ie { get; protected set; }
    public virtual string Uf { get; protected set; }
    public virtual string Telefone { get; protected set; }

    #endregion

    #region Metodos Staticos
    
    public static OrdemColeta Criar() { return new OrdemColeta(); }

    #endregion

    #region Metodos
    
    /// <summary>
    /// Each Com method overwrites one property on this same instance and returns it, so calls
    /// chain, for example Criar().ComSerie("1").ComNumero(5).Build().
    /// </summary>
    public virtual OrdemColeta ComSerie(string serie) 
    { 
      this.Serie = serie;
      return this;
    }
    
    public virtual OrdemColeta ComNumero(int numero) 
    { 
      this.Numero = numero;
      return this;
    }

    public virtual OrdemColeta ComDataEmissao(DateTime dataEmissao) 
    { 
      this.DataEmissao = dataEmissao;
      return this;
    }

    public virtual OrdemColeta ComCnpj(string cnpj) 
    { 
      this.Cnpj = cnpj;
      return this;
    }

    public virtual OrdemColeta ComCodigoInterno(string codigoInterno) 
    { 
      this.CodigoInterno = codigoInterno;
      return this;
    }

    public virtual OrdemColeta ComIe(string ie) 
    { 
      this.Ie = ie;
      return this;
    }

    public virtual OrdemColeta ComUf(string uf) 
    { 
      this.Uf = uf;
      return this;
    }

    public virtual OrdemColeta ComTelefone(string telefone) 
    { 
      this.Telefone = telefone;
      return this;
    }

    /// <summary>
    /// Produces a separate instance, so later Com calls on the builder do not change the built one.
    /// </summary>
    public virtual OrdemColeta Build()
    {
      return new OrdemColeta(
        this.Serie,
        this.Numero,
        this.DataEmissao,
        this.Cnpj,
        this.CodigoInterno,
        this.Ie,
        this.Uf,
        this.Telefone);
    }

    #endregion
  }
}
