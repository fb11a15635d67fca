/*
 * Holds what is entered when a totalizer discontinuity is recorded for a board or card
 * substitution: date, company CNPJ, technician CPF, intervener name, readings before and after,
 * and an editable list of seals. The constructor fills Lacres with the seals passed in and selects
 * the first one. It also wires the add and remove commands. Adding a seal appends it to both
 * Lacres and LacresAplicados. Removing moves the selected seal from Lacres into LacresRemovidos.
 * The two side lists therefore record the edits made against the starting list.
 */
using System.Collections.Generic;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System;
using System.Linq.Expressions;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using Otus.Infraestrutura.Helper;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
  public class MotivoDescontinuidadeEncerranteSubstituicaoPlaca : MotivoDescontinuidadeEncerrante
  {
    #region Propriedades

    public List<LacreBombaDto> LacresAplicados { get; set; } = new List<LacreBombaDto>();

    public List<LacreBombaDto> LacresRemovidos { get; set; } = new List<LacreBombaDto>();

    public MotivoDescontinuidadeEncerranteSubstituicaoPlaca(IEnumerable<LacreBombaDto> lacres) : base(MotivoDescontinuidade.SubstituicaoPlacaOuCartao)
    {
      Lacres = new Lista<LacreBombaDto>();
      Lacres.Adicionar(lacres);
      Lacres.PosicionarNoPrimeiro();
      // Defaults to the current time; each seal added later is stamped with the value Data holds
      // at that moment.
      Data = DateTime.Now;
      // Each command is enabled only when its Pode method returns true.
      AdicionarLacreCommand = new DelegateCommand(AdicionarLacre, PodeAdicionarLacre);
      RemoverLacreCommand = new DelegateCommand(RemoverLacre, PodeRemoverLacre);
    }

    #endregion Construtores

    #region Propriedades Públicas

    public DateTime Data
    {
      get { return GetProperty(() => Data); }
      set { SetProperty(() => Data, value); }
    }

    [Cnpj]
    public string CnpjEmpresa
    {
      get { return GetProperty(() => CnpjEmpresa); }
      set { SetProperty(() => CnpjEmpresa, value); }
    }

    [Cpf]
    public string CpfTecnico
    {
      get { return GetProperty(() => CpfTecnico); }
      set { SetProperty(() => CpfTecnico, value); }
    }

    public string NomeInterventor
    {
      get { return GetProperty(() => NomeInterventor); }
      set { SetProperty(() => NomeInterventor, value); }
    }

    public decimal EncerranteAntesSubstituicao
    {
      get { return GetProperty(() => EncerranteAntesSubstituicao); }
      set { SetProperty(() => EncerranteAntesSubstituicao, value); }
    }

    public decimal EncerranteAposSubstituicao
    {
      get { return GetProperty(() => EncerranteAposSubstituicao); }
      set { SetProperty(() => EncerranteAposSubstituicao, value); }
    }

    public string NumeroLacre
    {
      get { return GetProperty(() => NumeroLacre); }
      set { SetProperty(() => NumeroLacre, value); }
    }

    public Lista<LacreBombaDto> Lacres { get; set; }

    #endregion Propriedades Públicas

    #region Métodos Privados

    private void AdicionarLacre()
    {
      // DataAplicacao receives a copy of the DateTime, so changing Data later leaves seals already
      // added untouched.
      var lacre = new LacreBombaDto() {DataAplicacao = Data, Numero = NumeroLacre};
      Lacres.Adicionar(lacre);
      LacresAplicados.Add(lacre);
      // Clearing the number makes PodeAdicionarLacre false until a new number is typed, so one
      // entry cannot be added twice.
      NumeroLacre = string.Empty;
    }

    private bool PodeAdicionarLacre()
    {
      if (!string.IsNullOrWhiteSpace(NumeroLacre))
      {
        // Duplicates are checked by exact string equality: if "123" is listed, "123" is refused
        // but "123 " is accepted.
        return !Lacres.Existe(x => x.Numero == NumeroLacre);
      }
      return false;
    }

    private void RemoverLacre()
    {
      // The seal is recorded before it is taken out of the list. A seal added in this session and
      // then removed ends up in both LacresAplicados and LacresRemovidos.
      LacresRemovidos.Add(Lacres.ItemSelecionado);
      Lacres.Remover(Lacres.ItemSelecionado);
    }

    private bool PodeRemoverLacre()
    {
      return Lacres.PossuiItemSelecionado;
    }

    #endregion Métodos Privados

    #region Comandos

    public ICommand AdicionarLacreCommand { get; set; }

    public ICommand RemoverLacreCommand { get; set; }

    #endregion Comandos
  }
}
