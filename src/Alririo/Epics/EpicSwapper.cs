/*
 * Crosses two epics. Whatever the inner selector produces comes out of Outer, and whatever the
 * outer selector produces comes out of Inner, with two plain subjects carrying values between
 * them.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Alririo.Reactive.Linq;

namespace Alririo.Epics
{
  public class EpicSwapper<OI, II, IO, OO> : IDisposable
  {
    private readonly Subject<IO> ioSubject;
    private readonly Subject<OO> ooSubject;

    public EpicSwapper(Epic<II, OO> ii2ooSelector, Epic<OI, IO> oi2ioSelector)
    {
      this.ioSubject = new Subject<IO>();
      this.ooSubject = new Subject<OO>();
      // Using ties the selector's subscription to the caller's. Subjects keep nothing, so values
      // sent before the other side subscribes are lost.
      this.Inner = new Epic<II, IO>(inputS => Observable
        .Using(() => ii2ooSelector(inputS).Subscribe(this.ooSubject), e => this.ioSubject));
      this.Outer = new Epic<OI, OO>(inputS => Observable
        .Using(() => oi2ioSelector(inputS).Subscribe(this.ioSubject), e => this.ooSubject));
    }

    public Epic<II, IO> Inner { get; }

    public Epic<OI, OO> Outer { get; }

    public void Dispose()
    {
      this.ioSubject.Dispose();
      this.ooSubject.Dispose();
    }
  }
}
